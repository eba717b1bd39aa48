/*
 * MediatR request carrying all ShoppingListNewOne fields, answered with a string.
 */
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Shops.Commands
{
    public class AddNewCommand:ShoppingListNewOne,IRequest<string>
    {
    }
}
