/*
 * Maps a create request onto a Sklad entity with AutoMapper, adds it through the unit of work's
 * Sklads repository, and returns that repository call's int result to the MediatR caller.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using Models.Entities;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class CreateSkladCommandHandler : IRequestHandler<CreateSkladCommand, int>
    {
        private readonly IUnitofWork unitofWork;
        private readonly IMapper mapper;

        public CreateSkladCommandHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            this.unitofWork = unitofWork;
            this.mapper = mapper;
        }

        public async Task<int> Handle(CreateSkladCommand request, CancellationToken cancellationToken)
        {
            
            // Only members covered by the configured CreateSkladCommand-to-Sklad map are set on
            // the new entity.
            var sklad = mapper.Map<Sklad>(request);
            return await unitofWork.Sklads.Add(sklad);

        }
    }
}
