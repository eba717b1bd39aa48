/*
 * Handles SaveAllocateResultCommand. AutoMapper uses the map in SkladMappingProfile to copy the
 * command into a new AllocateRecords object, and the handler then awaits
 * IUnitofWork.Sklads.SaveAllocateResults with that copy and returns its string unchanged. The
 * dependencies are exposed as read-only public properties.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class SaveAllocateResultHandler : IRequestHandler<SaveAllocateResultCommand, string>
    {
        public SaveAllocateResultHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            UnitofWork = unitofWork;
            Mapper = mapper;
        }

        public IUnitofWork UnitofWork { get; }
        public IMapper Mapper { get; }

        public async Task<string> Handle(SaveAllocateResultCommand request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.SaveAllocateResults(Mapper.Map<Models.App.AllocateRecords>(request));
        }
    }
}
