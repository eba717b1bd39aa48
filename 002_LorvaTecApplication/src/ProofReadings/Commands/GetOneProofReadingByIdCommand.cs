/*
 * MediatR request selecting one ProofReadingSummary by its integer Id.
 */
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class GetOneProofReadingByIdCommand:IRequest<ProofReadingSummary>
    {
        public int Id { get; set; }
    }
}
