/*
 * Answers GetOneProofReadingByIdCommand by fetching one record by Id from the IProofReading store
 * and mapping it to ProofReadingSummary with AutoMapper. The mapped value is returned to the
 * caller.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.ProofReadings.Commands;
using MediatR;
using Models.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.ProofReadings.Handlers
{
    public class GetOneProofReadingByIdHandler:IRequestHandler<GetOneProofReadingByIdCommand, ProofReadingSummary>
    {
        private readonly IProofReading proofReading;
        private readonly IMapper mapper;

        public GetOneProofReadingByIdHandler(IProofReading proofReading,IMapper mapper)
        {
            this.proofReading = proofReading;
            this.mapper = mapper;
        }
        public async Task<ProofReadingSummary> Handle(GetOneProofReadingByIdCommand request, CancellationToken cancellationToken)
        {
            var result = await proofReading.GetOne(request.Id);
            // The store's result goes straight into the mapper, with no check of its own in
            // between.
            return mapper.Map<ProofReadingSummary>(result);
        }
    }
}
