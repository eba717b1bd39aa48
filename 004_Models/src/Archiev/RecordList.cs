/*
 * BaseList names the source ZalvoZoID, shop and desk; RecordList adds the list of Records that
 * belong to them.
 */
using System.Collections.Generic;

namespace Models.Archiev
{
    public class BaseList
    {
        public string ZalvoZoID { get; set; }
        public System.Guid ShopId { get; set; }
        public string DeskName { get; set; }
    }
    public class RecordList : BaseList
    {
        public List<Record> Records { get; set; } 
    }
}
