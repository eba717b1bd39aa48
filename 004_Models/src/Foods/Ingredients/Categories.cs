/*
 * Parses '|'-separated expressions into category lists, and provides extensions that turn tastes,
 * ingredients and categories back into comma-separated text. PaidIngredients also parses
 * name:price pairs and sums price times quantity. The ToExpression output uses ',' rather than the
 * '|' the constructors split on, so it cannot be fed back into them unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Models.Foods.Ingredients
{
    public class Categories
    {
        public List<Category> CategoryCollection { get; set; } = new List<Category>();
        public Categories() { }
        /// <summary>
        /// Blank input leaves CategoryCollection empty, never null; empty pieces between '|' are
        /// skipped.
        /// </summary>
        public Categories(string Expression)
        {
            if (string.IsNullOrWhiteSpace(Expression)) return;
            foreach (string s in Expression.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                CategoryCollection.Add(new Category() { Name = s });
            }
        }
    }
    public static class Extention
    {
        

        /// <summary>
        /// Writes only checked tastes, each followed by a comma, so "Mild" checked and "Hot"
        /// unchecked give "Mild,". If none are checked, the result is empty.
        /// </summary>
        public static string ToExpression(this TasteGroup tasteGroup)
        {
            string builder="";
            foreach (Taste taste in tasteGroup.Tastes)
            {
                if (taste.Checked)
                {
                    builder += taste.Text;
                    builder += ",";
                }
            }
            return builder;
        }
        public static string ToExpression(this BasicIngredients basicIngredients)
        {
            string builder="";
            foreach (BasicIngredient ingredient in basicIngredients.Ingredients)
            {
                builder += ingredient.Name;
                builder += ",";
            }
            return builder;
        }
        public static string ToExpression(this PaidIngredients paidIngredients)
        {
            string builder = "";
            foreach (PaidIngredient ingredient in paidIngredients.Ingredients)
            {
                // N2 uses the current culture, so a name Cheese with price 1.5 and quantity 2
                // becomes "Cheese:1.50 x2," in an English culture.
                builder +=string.Format("{0}:{1:N2} x{2},", ingredient.Name,ingredient.Price,ingredient.Quantity);
            }
            return builder;
        }
        public static string ToExpression(this Categories categories)
        {
            string builder = "";
            foreach (Category cat in categories.CategoryCollection)
            {
                builder += cat.Name;
                builder += ",";
            }
            return builder;
        }

        public static decimal Sum(this PaidIngredients paidIngredients)
        {
            // Multiplies each price by its integer quantity and adds the results; an empty list
            // gives 0.
            return paidIngredients.Ingredients.Select(i => i.Price * i.Quantity).Sum();
        }
    }

    public class PaidIngredient
    {
        public decimal Price { get; set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
    }

    public class PaidIngredients
    {
        public List<PaidIngredient> Ingredients { get; set; } = new List<PaidIngredient>();
        public PaidIngredients() { }
        public PaidIngredients(string Expression)
        {
            if (string.IsNullOrWhiteSpace(Expression)) return;
            // Only text containing '|' is parsed, so a single "Cheese:1.5" with no '|' leaves the
            // list empty.
            if (Expression.Contains("|"))
            {
                foreach (string s in Expression.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    // Accepts the full-width colon as well as the ASCII one, choosing the
                    // full-width one whenever it appears.
                    var separator = s.Contains("：") ? "：" : ":";
                    string[] Temp = s.Split(separator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    decimal Price = 0;
                    try
                    {
                        // Uses the invariant culture, so "1.5" means one and a half. A missing or
                        // unparsable price is caught and left at 0.
                        Price = decimal.Parse(Temp[1], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (Exception) { }

                    // Parsed items always get quantity 1.
                    Ingredients.Add(new PaidIngredient() { Name = Temp[0], Price = Price, Quantity = 1 });
                }
            }
        }
         
    }
}
