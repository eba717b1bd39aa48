/*
 * MediatR request carrying all ProofReading fields, answered with a string result.
 */
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class InsertOneProductCommand:ProofReading,IRequest<string>
    {
    }
}
