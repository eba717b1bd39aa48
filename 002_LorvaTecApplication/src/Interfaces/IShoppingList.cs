/*
 * The shopping-list contract, mixing command types from Shops.Commands with entity results.
 * Documents can be marked as printed, and GetAll and DeleteAll take a printed flag that defaults
 * to false.
 */
using LorvaTec.Application.Shops.Commands;
using Models.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorvaTec.Application.Interfaces
{
    public interface IShoppingList
    {
        Task<List<ShoppingListSummary>> GetAll(bool OnlyPrinted =false);
        Task<string> AddNew(AddNewCommand summary);

        Task<string> AddOneProduct(AddOneProductCommand oneProduct);
        Task<string> UpdateOne(UpdateOneCommand summary);
        Task<string> DeleteOne(int documentId);

        /// <summary>
        /// An overload of DeleteOne that takes a second Id along with the document id.
        /// </summary>
        Task<string> DeleteOne(int documentId, int Id);

        Task<List<ShoppingList>> GetOne(int documentId);

        Task<string> MarkAsPrinted(int documentId);

        Task<string> DeleteAll(bool Printed = false);
        Task<bool> UpdateNickName(string OldTableId, string NewTableId);


    }
}
