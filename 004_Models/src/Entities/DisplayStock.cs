/*
 * Extends QuerySklad with a second price, a float quantity, expiry and MoreSurplus text, and a
 * shelf amount.
 */
using Models.CloudSklad;

namespace Models.Entities
{
    public class DisplayStock:QuerySklad
    {
        public decimal Price2 { get; set; }

        public float Mnozstvo { get; set; }

        public string ExpiryDate { get; set; }
        public string MoreSurplus { get; set; }
        public float Shelves { get; set; }
    }
}
