/*
 * Holds one name with a float quantity, using lowercase property names.
 */
namespace Models.Entities
{
    public class SurplusItem
    {
        public string name { get; set; }
        public float quantity { get; set; }
    }
}
