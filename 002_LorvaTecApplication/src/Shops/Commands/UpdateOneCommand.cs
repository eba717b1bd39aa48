/*
 * MediatR request with the fields of ShoppingListNewOne, handed unchanged to UpdateOne.
 */
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Shops.Commands
{
    public class UpdateOneCommand:ShoppingListNewOne,IRequest<string>
    {
    }
}
