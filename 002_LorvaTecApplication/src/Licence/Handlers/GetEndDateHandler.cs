/*
 * Answers GetEndDateCommand by awaiting EndDate on the injected licence service and returning the
 * DateTime as it is. Nothing is cached, so each request asks the service again.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Licence.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Licence.Handlers
{
    public class GetEndDateHandler : IRequestHandler<GetEndDateCommand, DateTime>
    {
        private readonly ILicenceId licence;

        public GetEndDateHandler(ILicenceId licence)
        {
            this.licence = licence;
        }
        public async Task<DateTime> Handle(GetEndDateCommand request, CancellationToken cancellationToken)
        {
            return await licence.EndDate();
        }
    }
}
