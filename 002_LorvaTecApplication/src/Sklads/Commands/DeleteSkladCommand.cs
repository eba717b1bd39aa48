/*
 * Carries a barcode, matching the parameter and int result of IGenericRepository.Delete.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    public class DeleteSkladCommand:IRequest<int>
    {
        public string Barcode { get; set; }
    }
}
