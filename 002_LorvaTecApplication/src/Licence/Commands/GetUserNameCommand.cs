/*
 * A request with no parameters, answered by ILicenceId.UserName with a string.
 */
using MediatR;

namespace LorvaTec.Application.Licence.Commands
{
    public class GetUserNameCommand:IRequest<string>
    {
    }
}
