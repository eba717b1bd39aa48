/*
 * MediatR request naming one document by its integer DocumentId; returns a string.
 */
using MediatR;

namespace LorvaTec.Application.Shops.Commands
{
    public class DeleteOneDocumentCommand:IRequest<string>
    {
        public int DocumentId { get; set; }
    }
}
