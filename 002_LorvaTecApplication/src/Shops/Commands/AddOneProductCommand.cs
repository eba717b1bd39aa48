/*
 * MediatR request carrying ShoppingListAddOneProduct fields, answered with a string result.
 */
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Shops.Commands
{
    public class AddOneProductCommand:ShoppingListAddOneProduct,IRequest<string>
    {
    }
}
