/*
 * MediatR request carrying all ProofReadingSummary fields, answered with a string result.
 */
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class CreateOneProofCommand:ProofReadingSummary, IRequest<string>
    {
    }
}
