/*
 * Subclass of ProofReading that adds no members, usable wherever a ProofReading is expected.
 */
using Models.Entities;

namespace LorvaTec.Application.ProofReadings.Dtos
{
    public class ProofReadingDetailDto:ProofReading
    {
    }
}
