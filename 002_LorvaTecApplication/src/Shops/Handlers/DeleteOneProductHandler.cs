/*
 * Removes one product from a document by passing both DocumentId and Id to the two-argument
 * DeleteOne of the shopping-list store, and returns its string result.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Shops.Handlers
{
    public class DeleteOneProductHandler : IRequestHandler<DeleteOneProductCommand, string>
    {

        public DeleteOneProductHandler(IShoppingList shoppingList)
        {
            ShoppingList = shoppingList;
        }

        /// <summary>
        /// The store is exposed as a read-only public property and is set once, in the constructor.
        /// </summary>
        public IShoppingList ShoppingList { get; }

        public async Task<string> Handle(DeleteOneProductCommand request, CancellationToken cancellationToken)
        {
            return await ShoppingList.DeleteOne(request.DocumentId,request.Id);
        }
    }
}
