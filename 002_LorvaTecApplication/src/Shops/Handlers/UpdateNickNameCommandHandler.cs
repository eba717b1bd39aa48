/*
 * Handles UpdateNickNameCommand by passing the old and new table ids, in that order, to
 * IShoppingList.UpdateNickName and returning its bool. The store is kept in a public get-only
 * property that is set once in the constructor.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Shops.Handlers
{
    internal class UpdateNickNameCommandHandler : IRequestHandler<UpdateNickNameCommand, bool>
    {
        public UpdateNickNameCommandHandler(IShoppingList shoppingList)
        {
            ShoppingList = shoppingList;
        }

        public IShoppingList ShoppingList { get; }

        public async Task<bool> Handle(UpdateNickNameCommand request, CancellationToken cancellationToken)
        {
            return await ShoppingList.UpdateNickName(request.OldTableId, request.NewTableId);
        }
    }
}
