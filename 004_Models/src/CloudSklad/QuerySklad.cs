namespace Models.CloudSklad
{
    public class QuerySklad
    {
        public string ShopName { get; set; }
        public decimal Price { get; set; }
        public float Surplus { get; set; }
    }
    /// <summary>
    /// Adds item identity to the per-shop price and stock result.
    /// </summary>
    public class QuerySkladByKod : QuerySklad
    {
        public string Kod { get; set; }
        public string Barcode { get; set; }
        public string Nazov { get; set; }
        public string Element { get; set; }
    }
}
