/*
 * Stock item model, serialized with System.Text.Json under the names given in its attributes and
 * checked by data annotation validation. Most string properties default to empty, so they
 * serialize as "" instead of null. Nazov, LocalName and ChineseName have no default. MarkDownStock
 * extends this class.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Models.Entities
{
    public class Stock
    {
        [JsonPropertyName("nazov")]
        public string Nazov { get; set; }
        /// <summary>
        /// Displayed with two decimal places, in edit mode as well; 3.5 displays as 3.50.
        /// </summary>
        [JsonPropertyName("cena")]
        [Required]
        [DisplayFormat(DataFormatString = "{0:0.00}", ApplyFormatInEditMode = true)]
        public decimal Cena { get; set; }
        [JsonPropertyName("povCena")]
        public decimal PovCena { get; set; }
        [JsonPropertyName("mnozstvo")]
        public float Mnozstvo { get; set; }
        /// <summary>
        /// Required rejects empty strings by default, so a new Stock fails validation until a
        /// Barcode replaces the empty default.
        /// </summary>
        [JsonPropertyName("barcode")]
        [Required(ErrorMessage = "A barcode is required.")]
        public string Barcode { get; set; } = string.Empty;
        [JsonPropertyName("reserved")]
        public bool Reserved { get; set; }
        [JsonPropertyName("kod")]
        public string Kod { get; set; } = string.Empty;
        [JsonPropertyName("element")]

        public string Element { get; set; } = string.Empty;
        [JsonPropertyName("class")]
        public string Class { get; set; } = string.Empty;
        [JsonPropertyName("surplus")]
        public float Surplus { get; set; }
        [JsonPropertyName("viPnoDiscount")]
        public bool VIPnoDiscount { get; set; }
        [JsonPropertyName("conv2ndtoBarcode")]
        public int Conv2ndtoBarcode { get; set; }
        [JsonPropertyName("barcode2nd")]
        public string Barcode2nd { get; set; } = string.Empty;
        [JsonPropertyName("barcodeType")]
        public int BarcodeType { get; set; }
        /// <summary>
        /// Defaults to 1, not 0, when it is never set or is absent from the JSON.
        /// </summary>
        [JsonPropertyName("dphType")]
        [Required]
        public int DPHType { get; set; } = 1;
        [JsonPropertyName("purchasePrice")]
        public decimal PurchasePrice { get; set; }
        [JsonPropertyName("dozen")]
        public int Dozen { get; set; }
        [JsonPropertyName("box")]
        public int Box { get; set; }
        [JsonPropertyName("menuPackage")]
        public string MenuPackage { get; set; } = string.Empty;
        [JsonPropertyName("picture")]
        public string Picture { get; set; } = string.Empty;
        [JsonPropertyName("moreSurplus")]
        public string MoreSurplus { get; set; } = string.Empty;
        /// <summary>
        /// The expiry date is kept as text, so nothing checks it as a date here.
        /// </summary>
        [JsonPropertyName("expiryDate")]
        public string ExpiryDate { get; set; } = string.Empty;
        [JsonPropertyName("cena2")]
        [Required]
        public decimal Cena2 { get; set; }
        [JsonPropertyName("warningAt")]
        [Required]
        public int WarningAt { get; set; }
        /// <summary>
        /// Unlike the other names, this JSON name is capitalized. Matching is case-sensitive by
        /// default, so "shelves" would not bind.
        /// </summary>
        [JsonPropertyName("Shelves")]
        public float Shelves { get; set; }
        [JsonPropertyName("supplier")]
        public string Supplier { get; set; } = string.Empty;
        [JsonPropertyName("purchaseCountry")]
        public string PurchaseCountry { get; set; } = string.Empty;
        /// <summary>
        /// JsonIgnore keeps these four properties out of JSON in both directions.
        /// </summary>
        [JsonIgnore]
        public string LocalName { get; set; }
        [JsonIgnore]
        public string ChineseName { get; set; }
        [JsonIgnore]
        public decimal CenaBeforeDiscount { get; set; }
        [JsonIgnore]
        public string SkladName { get; set; } = string.Empty;
    }
}
