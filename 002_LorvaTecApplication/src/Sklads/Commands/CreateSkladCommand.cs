/*
 * Carries the fields of a Sklad entity as a request with an int result.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    public class CreateSkladCommand:Models.Entities.Sklad, IRequest<int>
    {
    }

    
}
