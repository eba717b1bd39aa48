/*
 * Handles UpdateSkladCommand. AutoMapper uses the map in SkladMappingProfile to copy the command
 * into a new Sklad entity, and the handler then awaits the repository's generic Update with that
 * copy and returns its integer result unchanged.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class UpdateSkladCommandHandler : IRequestHandler<UpdateSkladCommand, int>
    {
        private readonly IUnitofWork unitofWork;
        private readonly IMapper mapper;

        public UpdateSkladCommandHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            this.unitofWork = unitofWork;
            this.mapper = mapper;
        }
        public async Task<int> Handle(UpdateSkladCommand request, CancellationToken cancellationToken)
        {
            return await unitofWork.Sklads.Update(mapper.Map<Models.Entities.Sklad>(request));
        }
    }
}
