/*
 * MediatR request with no parameters whose answer is a list of ProofReadingSummary.
 */
using MediatR;
using Models.Entities;
using System.Collections.Generic;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class GetAllSummaryCommand:IRequest<List<ProofReadingSummary>>
    {
    }
}
