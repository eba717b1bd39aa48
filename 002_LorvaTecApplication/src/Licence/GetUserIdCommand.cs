/*
 * Defines a request with no parameters together with its handler, which awaits ILicenceId.UserId
 * and returns that string unchanged. Unlike the other Licence requests, both the request and the
 * handler live in this one file and namespace.
 */
using LorvaTec.Application.Interfaces;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Licence
{
	public class GetUserIdCommand: IRequest<string>
    {
    }

    public class GetUserIdHandler : IRequestHandler<GetUserIdCommand, string>
    {
        private readonly ILicenceId licence;

        public GetUserIdHandler(ILicenceId licence)
        {
            this.licence = licence;
        }
        public async Task<string> Handle(GetUserIdCommand request, CancellationToken cancellationToken)
        {
            return await licence.UserId();
        }
    }
}
