/*
 * Holds one ingredient name, as split out by BasicIngredients.
 */
namespace Models.Foods.Ingredients
{
    public class BasicIngredient
    {
        public string Name { get; set; }
    }
}
