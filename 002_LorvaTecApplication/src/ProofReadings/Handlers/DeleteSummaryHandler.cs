/*
 * Handles DeleteSummaryCommand by passing its ProofId to IProofReading.DeleteOne and returning
 * whatever string the store produces. The handler adds no checks of its own, so the ProofId
 * reaches the store unchanged.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.ProofReadings.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.ProofReadings.Handlers
{
    public class DeleteSummaryHandler : IRequestHandler<DeleteSummaryCommand, string>
    {
        private readonly IProofReading proofReading;

        public DeleteSummaryHandler(IProofReading proofReading)
        {
            this.proofReading = proofReading;
        }
        public async Task<string> Handle(DeleteSummaryCommand request, CancellationToken cancellationToken)
        {
            return await proofReading.DeleteOne(request.ProofId);
        }
    }
}
