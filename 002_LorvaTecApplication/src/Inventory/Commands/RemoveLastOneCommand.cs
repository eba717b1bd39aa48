/*
 * Carries the Id and Barcode that are passed to IInvetory.RemoveLastOne.
 */
using MediatR;

namespace LorvaTec.Application.Inventory.Commands
{
    public class RemoveLastOneCommand: IRequest<string>
    {
        public int Id { get; set; }
        public string  Barcode { get; set; }
    }
}
