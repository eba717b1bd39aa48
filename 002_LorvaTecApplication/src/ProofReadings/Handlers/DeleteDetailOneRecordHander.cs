/*
 * Handles DeleteDetailOneRecordCommand by forwarding its ProofId and Id, in that order, to
 * IProofReading.DeleteOneProduct and returning the store's string. No mapping or checks happen
 * here, so both integers reach the store exactly as they were received.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.ProofReadings.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.ProofReadings.Handlers
{
    public class DeleteDetailOneRecordHander:IRequestHandler<DeleteDetailOneRecordCommand, string>
    {
        private readonly IProofReading proofReading;

        public DeleteDetailOneRecordHander(IProofReading proofReading)
        {
            this.proofReading = proofReading;
        }
        public async Task<string> Handle(DeleteDetailOneRecordCommand request, CancellationToken cancellationToken)
        {
            return await proofReading.DeleteOneProduct(request.ProofId, request.Id);
        }
    }
}
