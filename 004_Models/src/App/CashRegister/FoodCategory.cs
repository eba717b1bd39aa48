/*
 * Holds a category's name, colour text, image URL and raw image bytes.
 */
namespace Models.App.CashRegister
{
    public class FoodCategory
    {
        public string Name { get; set; }   
        public string Color { get; set; }   
        public string ImageUrl { get; set; }
        public byte[] ImageData { get; set; }
    }
}
