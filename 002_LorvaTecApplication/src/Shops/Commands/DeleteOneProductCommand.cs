/*
 * MediatR request naming an item by DocumentId and Id, answered with a string.
 */
using MediatR;

namespace LorvaTec.Application.Shops.Commands
{
    public class DeleteOneProductCommand:IRequest<string>
    {
        public int DocumentId { get; set; }
        public int Id { get; set; }
    }
}
