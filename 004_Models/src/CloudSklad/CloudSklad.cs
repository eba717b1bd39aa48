/*
 * Payloads describing a shop's stock. CloudSklads carries full item rows, while CloudUpdateSklads
 * carries only barcode, price and surplus changes. Both are tagged with the shop through
 * CloudSkladBase.
 */
using System;
using System.Collections.Generic;

namespace Models.CloudSklad
{
    public class CloudSklad
    {
        public string Nazov { get; set; }
        public decimal Cena { get; set; }
        public string Barcode { get; set; }
        public string Kod { get; set; }
        public float Surplus { get; set; }
        /// <summary>
        /// MoreSurplus is free text, unlike the float Surplus above it.
        /// </summary>
        public string MoreSurplus { get; set; }
        public int DphType { get; set; }
        public string Element { get; set; }
        public string Supplier { get; set; }
    }
    /// <summary>
    /// ZalvoZoID and ShopId identify the source shop for both a full sync and a partial update.
    /// </summary>
    public class CloudSkladBase
    {
        public string ZalvoZoID { get; set; }
        public Guid ShopId { get; set; }
    }
    public class CloudSklads : CloudSkladBase
    {
        
        /// <summary>
        /// Starts as an empty list rather than null, so items can be added at once; UpdateSklads
        /// below starts the same way.
        /// </summary>
        public List<CloudSklad> CloudSkladList { get; set; } = new List<CloudSklad>();
    }
    public class CloudUpdateSklads : CloudSkladBase
    {
        public List<CloudUpdateSklad> UpdateSklads { get; set; } = new List<CloudUpdateSklad>();
    }
    public class CloudUpdateSklad
    {
        public string Barcode { get; set; }
        public decimal Price { get; set; }
        public float Surplus { get; set; }
    }
}
