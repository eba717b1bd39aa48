/*
 * Handles UpdateOneSummaryCommand by handing the command object itself, with no mapping, to
 * IProofReading.UpdateOneSummary. The store's string result is returned unchanged.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.ProofReadings.Commands;
using MediatR;
using Models.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.ProofReadings.Handlers
{
    public class UpdateOneSummaryHandler:IRequestHandler<UpdateOneSummaryCommand, string>
    {
        private readonly IProofReading proofReading;

        public UpdateOneSummaryHandler(IProofReading proofReading)
        {
            this.proofReading = proofReading;
        }

        public async Task<string> Handle(UpdateOneSummaryCommand request, CancellationToken cancellationToken)
        {
            return await proofReading.UpdateOneSummary(request);
        }
    }
}
