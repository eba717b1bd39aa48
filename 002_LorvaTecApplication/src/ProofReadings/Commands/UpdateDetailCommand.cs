/*
 * MediatR request that carries a ProofReading's fields and resolves to a string.
 */
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class UpdateDetailCommand : ProofReading, IRequest<string>
    {
    }
}
