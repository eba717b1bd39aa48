/*
 * Handles UpdateOneCommand by giving the command object itself to IShoppingList.UpdateOne, with no
 * mapping or checks, and returning the store's string result.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Shops.Handlers
{
    public class UpdateOneCommandHandler : IRequestHandler<UpdateOneCommand, string>
    {
        private readonly IShoppingList shoppingList;

        public UpdateOneCommandHandler(IShoppingList shoppingList)
        {
            this.shoppingList = shoppingList;
        }
       
        public async Task<string> Handle(UpdateOneCommand request, CancellationToken cancellationToken)
        {
            return await shoppingList.UpdateOne(request);
        }
    }
}
