// Stand-in for the maker's GreeceEInvoice.Models library, which cannot be had here: the delivery
// note parameters that ShoppingListController sets, and the toDictionary extension it calls.
using System.Collections.Generic;
using System.Linq;

namespace GreeceEInvoice.Models.Entities
{
    public class DeliveryNoteParameters
    {
        public string Byuser { get; set; }
        public string DodaciListID { get; set; }
        public string FileID { get; set; }
        public string FirmTag { get; set; }
        public string OwnerTag { get; set; }
        public string PokladnaNickName { get; set; }
        public string PrintDate { get; set; }
        public string ShowPicture { get; set; }
    }
}

namespace GreeceEInvoice.Models.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>Each public property's name and its value as text.</summary>
        public static Dictionary<string, string> toDictionary<T>(this T source) =>
            typeof(T).GetProperties().ToDictionary(p => p.Name, p => p.GetValue(source)?.ToString());
    }
}
