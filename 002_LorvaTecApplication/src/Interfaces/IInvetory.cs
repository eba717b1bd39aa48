/*
 * The inventory store contract. Each Inventory handler sends one command to one of these methods
 * and returns its string or list unchanged.
 */
using Models.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorvaTec.Application.Interfaces
{
    public interface IInvetory
    {
        Task<string> InsertOneRecord(Models.Entities.Inventory inventory);
        Task<string> Clear();
        Task<string> RemoveLastOne(int id,string barcode);
        Task<List<Models.Entities.Inventory>> Get();
    }
}
