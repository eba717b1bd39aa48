/*
 * MediatR request carrying one barcode; its answer is a list of ProofReading entries.
 */
using MediatR;
using Models.Entities;
using System.Collections.Generic;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class GetDetailByBarcodeCommand:IRequest<List<ProofReading>>
    {
        public string barcode { get; set; }
    }
}
