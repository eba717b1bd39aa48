/*
 * Carries AllocateRecords fields as a request; they are mapped back before SaveAllocateResults is
 * called.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    public class SaveAllocateResultCommand: Models.App.AllocateRecords, IRequest<string>
    {
    }
}
