/*
 * Passes an AddOneProductCommand unchanged to the shopping-list store's AddOneProduct and returns
 * its string result. By then the validation pipeline has already evaluated the command's price,
 * product name and user rules.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Shops.Handlers
{
    public class AddOneProductCommandHandler:IRequestHandler<AddOneProductCommand,string>
    {
        private readonly IShoppingList shoppingList;

        public AddOneProductCommandHandler(IShoppingList shoppingList)
        {
            this.shoppingList = shoppingList;
        }

        public async Task<string> Handle(AddOneProductCommand request, CancellationToken cancellationToken)
        {
            return await shoppingList.AddOneProduct(request);
        }
    }
}
