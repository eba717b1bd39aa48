/*
 * Holds the taste choices parsed from one '|' section.
 */
using System.Collections.Generic;

namespace Models.Foods.Ingredients
{
    public  class TasteGroup
    {
        public List<Taste> Tastes { get; set; }
    }
}
