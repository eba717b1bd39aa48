/*
 * Rights 0 to 7 are numbered explicitly, and Users through SalesAgent continue as 8 to 14.
 * ToStringSQL stores these numbers, so reordering the values changes the meaning of saved strings.
 */
namespace Models.Enums
{
    public enum UserRights
    {
        AddNewUser = 0,
        DeleteUser = 1,
        ResetPassword = 2,
        UpdateSurplus = 3,
        ChangePrice=4,
        ShoppingCart = 5,
        Price2 = 6,
        DeleteOrders = 7,
        Users,
        Suppliers,
        Products,
        Customers,
        Archive,
        Establishment,
        SalesAgent
    }
}
