/*
 * The Sklad repository contract. On top of the barcode-keyed generic operations it adds lookups,
 * reports and stock updates, which the Sklads handlers reach through IUnitofWork.Sklads. Each
 * handler awaits one method and returns its result.
 */
using Models.App;
using Models.App.CashRegister;
using Models.Entities;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace LorvaTec.Application.Interfaces
{
    public interface ISkladsRepository:IGenericRepository<Sklad>
    {
        Task<string> NewArrival(NewArrivals newArrivals);
        Task<List<Sklad>> GetExpiredDateList(int days);
        Task<string> UpdateExpiredDate(string barcode, string expiredDate);
        /// <summary>
        /// OverWrite comes straight from UpdateOnShelfCommand, and the implementation decides how
        /// it affects the stored amount.
        /// </summary>
        Task<int> UpdateOnShelf(string barcode, float newAmount,bool OverWrite);
        /// <summary>
        /// includeNegtive defaults to false; WarningStockCommandHandler takes its value from the
        /// request.
        /// </summary>
        Task<List<WarningReport>> WarningStock(bool includeNegtive = false);
        Task<List<WarningReport>> BestSellers();
        Task<List<WarningReport>> ReportByWarehouseName(string Name);
        Task<List<AvailableCode>> GetAvailableCodes(string query);
        Task<List<Sklad>> GetSkladByCode(string code);
        Task<List<Sklad>> GetSkladByElement(string element);
        Task<List<WarningReport>> GetShelvesRefillList(int Qty);
        Task<DataTable> GetAdvancedQueryBySql(string Sql, string DatabaseName);

        Task<string> SaveAllocateResults(AllocateRecords records);
        Task<string> GetNewBarcode();
        Task<string> GetValuation();

        Task<List<AvailableNazov>> GetNazov(string Name);

        Task<List<AvailableElement>> GetElement( string Name);
        Task<List<FoodCategory>> GetDistinctElements();

        Task<string> GetPictureByPicName(string picName);
    }
}
