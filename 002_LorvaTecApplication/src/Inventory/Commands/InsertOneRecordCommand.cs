/*
 * Carries the fields of an Inventory entity as a request that returns a string.
 */
using MediatR;

namespace LorvaTec.Application.Inventory.Commands
{
    public class InsertOneRecordCommand: Models.Entities.Inventory, IRequest<string>
    {
    }
    
}
