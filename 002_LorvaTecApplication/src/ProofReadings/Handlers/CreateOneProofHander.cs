/*
 * Handles CreateOneProofCommand by turning it into a ProofReadingSummary through AutoMapper and
 * passing that to the injected IProofReading store's CreateNewProofReading. The store's string is
 * returned unchanged.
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
    public class CreateOneProofHander: IRequestHandler<CreateOneProofCommand, string>
    {
        private readonly IProofReading proofReading;
        private readonly IMapper mapper;

        public CreateOneProofHander(IProofReading proofReading, IMapper mapper)
        {
            this.proofReading = proofReading;
            this.mapper = mapper;
        }
        public async Task<string> Handle(CreateOneProofCommand request, CancellationToken cancellationToken)
        {
            // Any exception from the mapping or from the store reaches the caller of Handle.
            return await proofReading.CreateNewProofReading(mapper.Map<ProofReadingSummary>(request));
        }
    }
}
