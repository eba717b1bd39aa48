/*
 * Holds one category name, filled in by Categories.
 */
namespace Models.Foods.Ingredients
{
    public  class Category
    {
        public string Name { get; set; }
    }
}
