/*
 * Answers GetDetailByBarcodeCommand by asking the IProofReading store for the records that match
 * the barcode. Each returned item is mapped to ProofReading through AutoMapper and added to a new
 * list that keeps the store's order.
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
    public class GetDetailByBarcodeHandler : IRequestHandler<GetDetailByBarcodeCommand, List<ProofReading>>
    {
        private readonly IProofReading proofReading;
        private readonly IMapper mapper;

        public GetDetailByBarcodeHandler(IProofReading proofReading,IMapper mapper)
        {
            this.proofReading = proofReading;
            this.mapper = mapper;
        }
        public async Task<List<ProofReading>> Handle(GetDetailByBarcodeCommand request, CancellationToken cancellationToken)
        {
            try
            {
                // The barcode is passed exactly as received; this handler does not trim or check
                // it.
                var result = await proofReading.GetDetailByBarcode(request.barcode);
                var list = new List<ProofReading>();
                // When nothing matches, the list stays empty; items are mapped one at a time.
                foreach (var item in result)
                {
                    var detail = mapper.Map<ProofReading>(item);
                    list.Add(detail);
                }
                return list;
            }
            catch (Exception ex)
            {

                // Any failure from the store or the mapper leaves through this rethrow to the
                // caller.
                throw ex;
            }
           

        }
    }
}
