using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    /// <summary>
    /// Carries Sklad fields as a request; they are mapped to Sklad for the repository's Update.
    /// </summary>
    public class UpdateSkladCommand: Models.Entities.Sklad, IRequest<int>
    {
    }
}
