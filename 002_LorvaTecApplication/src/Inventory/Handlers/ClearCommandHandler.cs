/*
 * Handles ClearCommand by awaiting Clear on the injected inventory store and returning its string
 * as it is. Nothing from the request is used, and the store call takes no cancellation token.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Inventory.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Inventory.Handlers
{
    public class ClearCommandHandler : IRequestHandler<ClearCommand, string>
    {
        private readonly IInvetory invetory;

        public ClearCommandHandler(IInvetory invetory)
        {
            this.invetory = invetory;
        }
        public async Task<string> Handle(ClearCommand request, CancellationToken cancellationToken)
        {
            return await invetory.Clear();
        }
    }
}
