/*
 * MediatR request naming a proof summary by its ProofId, answered with a string.
 */
using MediatR;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class DeleteSummaryCommand:IRequest<string>
    {
        public int ProofId { get; set; }
    }
}
