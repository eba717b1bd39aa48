/*
 * A request with no parameters, which ClearCommandHandler turns into IInvetory.Clear.
 */
using MediatR;

namespace LorvaTec.Application.Inventory.Commands
{
    public class ClearCommand: IRequest<string>
    {
    }
}
