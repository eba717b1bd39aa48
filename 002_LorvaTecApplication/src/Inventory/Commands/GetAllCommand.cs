/*
 * A request with no parameters, answered by IInvetory.Get with the Inventory entities.
 */
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Inventory.Commands
{
    public class GetAllCommand: IRequest<List<Models.Entities.Inventory>>
    {
    }
}
