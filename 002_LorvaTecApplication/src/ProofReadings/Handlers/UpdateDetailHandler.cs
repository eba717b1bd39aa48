/*
 * Handles UpdateDetailCommand by mapping the command to ProofReading with AutoMapper and passing
 * it to IProofReading.UpdateOneDetail, returning the store's string. The class is internal, so
 * only this assembly can name it.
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
    internal class UpdateDetailHandler : IRequestHandler<UpdateDetailCommand, string>
    {
        private readonly IProofReading proofReading;
        private readonly IMapper mapper;

        /// <summary>
        /// Both dependencies are injected here and kept for the handler's lifetime.
        /// </summary>
        public UpdateDetailHandler(IProofReading proofReading,IMapper mapper)
        {
            this.proofReading = proofReading;
            this.mapper = mapper;
        }

        public async Task<string> Handle(UpdateDetailCommand request, CancellationToken cancellationToken)
        {
            return await proofReading.UpdateOneDetail(mapper.Map<ProofReading>(request));
        }
    }
}
