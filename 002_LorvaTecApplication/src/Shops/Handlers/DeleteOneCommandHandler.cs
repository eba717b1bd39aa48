/*
 * Handles DeleteOneDocumentCommand by passing its DocumentId to the store's single-argument
 * DeleteOne and returning the store's string. A DocumentId of zero is flagged by validation
 * earlier, but a negative id still reaches this call.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Shops.Handlers
{
    class DeleteOneCommandHandler : IRequestHandler<DeleteOneDocumentCommand, string>
    {
        private readonly IShoppingList shoppingList;

        public DeleteOneCommandHandler(IShoppingList shoppingList)
        {
            this.shoppingList = shoppingList;
        }

        public async Task<string> Handle(DeleteOneDocumentCommand request, CancellationToken cancellationToken)
        {
            return await shoppingList.DeleteOne(request.DocumentId);
        }
    }
}
