/*
 * Forwards the Printed flag of a DeleteAllDocumentCommand to the shopping-list store's DeleteAll
 * and returns the store's string reply.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Shops.Handlers
{
    public class DeleteAllCommandHandler : IRequestHandler<DeleteAllDocumentCommand, string>
    {
        private readonly IShoppingList shoppingList;

        public DeleteAllCommandHandler(IShoppingList shoppingList)
        {
            this.shoppingList = shoppingList;
        }

        /// <summary>
        /// No validator exists for this command, so the flag reaches storage as sent.
        /// </summary>
        public async Task<string> Handle(DeleteAllDocumentCommand request, CancellationToken cancellationToken)
        {
            // Only the Printed flag leaves the command here; what DeleteAll removes for true or
            // false is decided by the store.
            return await shoppingList.DeleteAll(request.Printed);
        }
    }
}
