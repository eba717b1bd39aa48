/*
 * A repository contract for a reference type, keyed by barcode strings. ISkladsRepository extends
 * it for Sklad, and the Sklads handlers return its integer results directly.
 */
using Models.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorvaTec.Application.Interfaces
{
    public interface IGenericRepository<T>where T:class
    {
        Task<T> Get(string barcode);
        Task<IEnumerable<T>> GetAll();
        Task<int> Add(T entity);
        Task<int> Delete(string barcode);
        Task<int> Update(T entity);
        Task<int> UpdateSurplus(string barcode, float surplus);
        Task<int> UpdateWareHouseOptions(SkladWareHouseOptions sklad);
        Task<int> UpdatePhoto(string barcode, string picture);
        Task<string> MinusSurplus(string barcode, float quantity);
    }
}
