/*
 * Product record serialized by System.Text.Json under snake_case names for model, barcode and
 * description, with unit_price and discount_percent left out of JSON. The constructor sets the
 * string fields to empty instead of null.
 */
using System.Text.Json.Serialization;

namespace LorvaTec.Infrastructure.Repositories
{
    public class BosonTovar
    {
        [JsonPropertyName("product_model")]
        public string product_model { get; set; }
        [JsonPropertyName("product_barcode")]
        public string product_barcode { get; set; }

        [JsonPropertyName("product_description")]
        public string product_description { get; set; }

        [JsonIgnore]
        public string unit_price { get; set; }
        [JsonIgnore]
        public decimal discount_percent { get; set; }

        public BosonTovar() => product_model = product_barcode = product_description = unit_price = string.Empty;
    }
}
