/*
 * Handles InsertOneProductCommand in two steps. AutoMapper converts the command, which is itself a
 * ProofReading subtype, to ProofReading, and the result goes to IProofReading.InsertOneProduct,
 * whose string is returned as is.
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
    public class InsertOneProductHandler : IRequestHandler<InsertOneProductCommand, string>
    {
        private readonly IProofReading proofReading;
        private readonly IMapper mapper;

        public InsertOneProductHandler(IProofReading proofReading,IMapper mapper)
        {
            this.proofReading = proofReading;
            this.mapper = mapper;
        }
        public async Task<string> Handle(InsertOneProductCommand request, CancellationToken cancellationToken)
        {
            // Mapping runs first, so if the mapping fails the store is never called.
            return await proofReading.InsertOneProduct(mapper.Map<ProofReading>(request));
        }
    }
}
