/*
 * Answers GetLastQueryAtCommand by awaiting ILicenceId.LastQueryAt and returning its DateTime
 * unchanged. SetLastQueryAtHandler is the request path that calls the matching setter.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Licence.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Licence.Handlers
{
    public class GetLastQueryAtHandler : IRequestHandler<GetLastQueryAtCommand, DateTime>
    {
        private readonly ILicenceId licence;

        public GetLastQueryAtHandler(ILicenceId licence)
        {
            this.licence = licence;
        }
        public async Task<DateTime> Handle(GetLastQueryAtCommand request, CancellationToken cancellationToken)
        {
            return await licence.LastQueryAt();
        }
    }
}
