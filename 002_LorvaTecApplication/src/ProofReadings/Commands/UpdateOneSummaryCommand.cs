/*
 * MediatR request carrying ProofReadingSummary fields, passed as is to UpdateOneSummary.
 */
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class UpdateOneSummaryCommand : ProofReadingSummary, IRequest<string>
    {
    }
}
