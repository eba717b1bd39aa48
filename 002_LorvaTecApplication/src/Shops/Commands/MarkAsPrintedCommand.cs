/*
 * MediatR request carrying one DocumentId, which the handler passes to MarkAsPrinted.
 */
using MediatR;

namespace LorvaTec.Application.Shops.Commands
{
    public class MarkAsPrintedCommand:IRequest<string>
    {
        public int DocumentId { get; set; }
    }
}
