/*
 * Edit form for one stock item. It keeps the current values next to OldPrice, OldPrice2 and
 * OldSurplus so old and new values can be compared. Only the properties with JsonPropertyName get
 * fixed lowercase JSON names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Models.Entities
{
    public class EditStock
    {
        [JsonPropertyName("nazov")]
        public string Nazov { get; set; }
        /// <summary>
        /// Displays with two decimals, in edit mode too, so 3.5 appears as 3.50.
        /// </summary>
        [Required]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:0.00}")]
        [JsonPropertyName("cena")]
        public decimal Cena { get; set; }
        /// <summary>
        /// Has no JsonPropertyName, unlike Cena, so it keeps its own property name in JSON.
        /// </summary>
        public decimal Cena2 { get; set; }
        /// <summary>
        /// JsonIgnore keeps the old values out of JSON both ways, so a round trip through JSON
        /// loses them.
        /// </summary>
        [JsonIgnore]
        public decimal OldPrice { get; set; }
        [JsonIgnore]
        public decimal OldPrice2 { get; set; }
        [JsonIgnore]
        public float OldSurplus { get; set; }
        [JsonPropertyName("povCena")]
        public decimal PovCena { get; set; }
        [JsonPropertyName("barcode")]
        public string Barcode { get; set; }
        [JsonPropertyName("kod")]
        public string Kod { get; set; }
        [JsonPropertyName("mnozstvo")]
        public float Mnozstvo { get; set; }
        /// <summary>
        /// Validation rejects a negative Surplus; the upper limit is Single.MaxValue.
        /// </summary>
        [JsonPropertyName("surplus")]
        [Range(0, Single.MaxValue, ErrorMessage = "Surplus cannot be less than 0.")]

        public float Surplus { get; set; }
        
        public string MoreSurplus { get; set; }

        public string ExpiryDate { get; set; }

        public int DPHType { get; set; }

        public string Element { get; set; }

        public int WarningAt { get; set; }
        public float Shelves { get; set; }
        
    }
}
