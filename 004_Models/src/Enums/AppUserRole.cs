/*
 * Three roles numbered 0 to 2; an unset role defaults to Retailer.
 */
namespace Models.Enums
{
    public enum AppUserRole
    {
        Retailer, Supplier, FinalUser
    }
}
