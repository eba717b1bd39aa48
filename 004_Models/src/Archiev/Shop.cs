using System;

namespace Models.Archiev
{
    /// <summary>
    /// The shop list text form keeps only ShopName, GroupName, ZalvoZoId and ShopGuid.
    /// </summary>
    public class Shop
    {
        public Guid ShopGuid { get; set; }
        public string ShopName { get; set; }
        public string GroupName { get; set; }
        public string ZalvoZoId { get; set; }
        public string SecurityCode { get; set; }
    }
    public class NewShop : Shop
    {
        public string Country { get; set; }
    }
}
