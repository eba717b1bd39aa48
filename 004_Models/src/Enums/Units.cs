/*
 * Units of measure: Pieces is 0, Kg is 1 and Liter is 2.
 */
namespace Models.Enums
{
    public enum Units
    {
        Pieces, 
        Kg,
        Liter
    }
}
