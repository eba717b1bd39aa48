/*
 * Extends the product record with prices and discounts for the 102 and 10201 variants, each stored
 * as a string under its own JSON name. The constructor empties only the two prices, so the
 * discounts start null.
 */
using System.Text.Json.Serialization;

namespace LorvaTec.Infrastructure.Repositories
{
    public class Tovar: BosonTovar
    {
        [JsonPropertyName("unit_price_102")]
        public string unit_price_102 { get; set; }

        [JsonPropertyName("discount_percent_102")]
        public string discount_percent_102 { get; set; }

        [JsonPropertyName("unit_price_10201")]
        public string unit_price_10201 { get; set; }

        [JsonPropertyName("discount_percent_10201")]
        public string discount_percent_10201 { get; set; }

        public Tovar() =>  unit_price_102= unit_price_10201 = string.Empty;
    }
}
