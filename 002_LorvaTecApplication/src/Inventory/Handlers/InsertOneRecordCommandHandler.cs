/*
 * Handles InsertOneRecordCommand. AutoMapper uses the map in InventoryMappingProfile to copy the
 * command's Inventory fields into a new Inventory entity, which is passed to
 * IInvetory.InsertOneRecord, and that string result is returned unchanged.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Inventory.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Inventory.Handlers
{
    class InsertOneRecordCommandHandler : IRequestHandler<InsertOneRecordCommand, string>
    {
        private readonly IInvetory invetory;
        private readonly IMapper mapper;

        public InsertOneRecordCommandHandler(IInvetory invetory, IMapper mapper)
        {
            this.invetory = invetory;
            this.mapper = mapper;
        }

        public async Task<string> Handle(InsertOneRecordCommand request, CancellationToken cancellationToken)
        {
            return await invetory.InsertOneRecord(mapper.Map<Models.Entities.Inventory>(request));
        }
    }
}
