/*
 * Passes the command's Value string straight to ILicenceId.SetLastQuery and returns that call's
 * string result. The value is not parsed or checked here, so a null or malformed string reaches
 * the service as given.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Licence.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Licence.Handlers
{
    public class SetLastQueryAtHandler : IRequestHandler<SetLastQueryAtCommand, string>
    {
        private readonly ILicenceId licence;

        public SetLastQueryAtHandler(ILicenceId licence)
        {
            this.licence = licence;
        }
        public async Task<string> Handle(SetLastQueryAtCommand request, CancellationToken cancellationToken)
        {
            return await licence.SetLastQuery(request.Value);
        }
    }
}
