/*
 * Pairs a named float quantity with a validity flag.
 */
namespace Models.App
{
    public class MoreInfoSurplus
    {
        public string Name { get; set; }
        public float Quantity { get; set; }
        public bool IsValid { get; set; }
    }
}
