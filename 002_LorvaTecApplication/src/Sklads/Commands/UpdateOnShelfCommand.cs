using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    /// <summary>
    /// Carries OnShelfUpdate fields as a request; its handler calls
    /// ISkladsRepository.UpdateOnShelf.
    /// </summary>
    public class UpdateOnShelfCommand: Models.Entities.OnShelfUpdate, IRequest<int>
    {
    }
}
