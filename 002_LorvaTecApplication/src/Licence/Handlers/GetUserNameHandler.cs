/*
 * Answers GetUserNameCommand by awaiting UserName on the injected licence service and returning
 * that string unchanged. The request carries no data, and nothing is validated or transformed
 * here.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Licence.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Licence.Handlers
{
    public class GetUserNameHandler : IRequestHandler<GetUserNameCommand, string>
    {
        private readonly ILicenceId licence;

        public GetUserNameHandler(ILicenceId licence)
        {
            this.licence = licence;
        }
        public async Task<string> Handle(GetUserNameCommand request, CancellationToken cancellationToken)
        {
            return await licence.UserName();
        }
    }
}
