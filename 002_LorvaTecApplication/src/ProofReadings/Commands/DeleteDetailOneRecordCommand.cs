/*
 * MediatR request naming one detail record by ProofId and Id, answered with a string.
 */
using MediatR;

namespace LorvaTec.Application.ProofReadings.Commands
{
    public class DeleteDetailOneRecordCommand:IRequest<string>
    {
        public int ProofId { get; set; }
        public int Id { get; set; }
    }
}
