/*
 * Answers GetAllSummaryCommand by loading items from the IProofReading store and mapping each one
 * to ProofReadingSummary with AutoMapper. The results are collected into a new list in the order
 * the store returns them.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.ProofReadings.Commands;
using LorvaTec.Application.ProofReadings.Dtos;
using MediatR;
using Models.Entities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.ProofReadings.Handlers
{
    public class GetAllSummaryHandler : IRequestHandler<GetAllSummaryCommand, List<ProofReadingSummary>>
    {
        private readonly IProofReading proofReading;
        private readonly IMapper mapper;

        public GetAllSummaryHandler(IProofReading proofReading,IMapper mapper)
        {
            this.proofReading = proofReading;
            this.mapper = mapper;
        }

        public async Task<List<ProofReadingSummary>> Handle(GetAllSummaryCommand request, CancellationToken cancellationToken)
        {
            // The command has no fields, so every request passes the same fixed argument 0 to
            // GetAll.
            var result = await proofReading.GetAll(0);
            var list = new List<ProofReadingSummary>();
                // An empty result from the store yields an empty list, not null; each item is
                // mapped one at a time.
                foreach (var item in result)
                {
                    var summary = mapper.Map<ProofReadingSummary>(item);
                    list.Add(summary);
                }
            return list;
        }
    }
}
