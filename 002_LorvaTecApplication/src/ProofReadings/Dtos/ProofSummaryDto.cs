/*
 * Subclass of ProofReadingSummary that adds nothing, so it has the same shape as its base.
 */
using Models.Entities;

namespace LorvaTec.Application.ProofReadings.Dtos
{
    public class ProofSummaryDto:ProofReadingSummary
    {
    }
}
