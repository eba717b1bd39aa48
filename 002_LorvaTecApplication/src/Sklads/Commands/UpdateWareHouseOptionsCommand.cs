using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    /// <summary>
    /// Carries SkladWareHouseOptions fields as a request; the command itself is passed as the
    /// options.
    /// </summary>
    public class UpdateWareHouseOptionsCommand: Models.Entities.SkladWareHouseOptions, IRequest<int>
    {
    }
}
