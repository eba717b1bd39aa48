/*
 * Handles MarkAsPrintedCommand by passing its DocumentId to IShoppingList.MarkAsPrinted and
 * returning the store's string unchanged. The handler adds no checks, so any DocumentId, including
 * 0, reaches the store.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Commands;
using MediatR;
using Models.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Shops.Handlers
{
    public class MarkAsPrintedCommandHandler : IRequestHandler<MarkAsPrintedCommand, string>
    {
        private readonly IShoppingList shoppingList;

        public MarkAsPrintedCommandHandler(IShoppingList shoppingList)
        {
            this.shoppingList = shoppingList;
        }

        public async Task<string> Handle(MarkAsPrintedCommand request, CancellationToken cancellationToken)
        {
            return await shoppingList.MarkAsPrinted(request.DocumentId);
        }
    }
}
