/*
 * MediatR request holding a single Printed flag, answered with a string.
 */
using MediatR;

namespace LorvaTec.Application.Shops.Commands
{
    public class DeleteAllDocumentCommand:IRequest<string>
    {
        public bool Printed { get; set; }
    }
}
