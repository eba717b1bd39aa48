/*
 * Carries a barcode and an expiry-date string, which are passed unchanged to UpdateExpiredDate.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    public class UpdateExpiredDateCommand: IRequest<string>
    {
        public string Barcode { get; set; }
        public string ExpiryDate { get; set; }
    }
}
