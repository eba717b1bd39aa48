/*
 * Handles an AddNewCommand by passing the whole command object to the shopping-list store's AddNew
 * and returning the string that store produces. The command's rules have already been evaluated in
 * the pipeline by then.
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
    public class AddNewCommandHandler : IRequestHandler<AddNewCommand, string>
    {
        private readonly IShoppingList shoppingList;

        public AddNewCommandHandler(IShoppingList shoppingList)
        {
            this.shoppingList = shoppingList;
        }

        public async Task<string> Handle(AddNewCommand request, CancellationToken cancellationToken)
        {
            return await shoppingList.AddNew(request);
        }
    }
}
