/*
 * A request with no parameters, answered by ILicenceId.EndDate with a DateTime.
 */
using MediatR;
using System;

namespace LorvaTec.Application.Licence.Commands
{
    public class GetEndDateCommand: IRequest<DateTime>
    {
    }
}
