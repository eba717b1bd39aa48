/*
 * One taste option; only checked ones appear in ToExpression.
 */
namespace Models.Foods.Ingredients
{
    public class Taste
    {
        public string Text { get; set; }
        public bool Checked { get; set; }
    }
}
