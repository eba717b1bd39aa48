/*
 * Builds a list of BasicIngredient from a '|'-separated expression. Empty pieces are dropped and
 * names are not trimmed, so "Salt||Pepper" gives two items.
 */
using System;
using System.Collections.Generic;

namespace Models.Foods.Ingredients
{
    public class BasicIngredients
    {
        public List<BasicIngredient> Ingredients { get; set; } = new List<BasicIngredient>();
        public BasicIngredients() { }
        public BasicIngredients(string Expression)
        {
            if (string.IsNullOrWhiteSpace(Expression)) return;
            foreach (string s in Expression.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                this.Ingredients.Add(new BasicIngredient() { Name = s });
            }
        }
    }
}
