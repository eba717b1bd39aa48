/*
 * Answers GetAllCommand by awaiting IInvetory.Get on the injected store and returning that list of
 * Inventory entities unchanged, with no mapping or filtering. The store call takes no cancellation
 * token.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Inventory.Commands;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Inventory.Handlers
{
    public class GetAllCommandHandler : IRequestHandler<GetAllCommand, List<Models.Entities.Inventory>>
    {
        private readonly IInvetory invetory;

        public GetAllCommandHandler(IInvetory invetory)
        {
            this.invetory = invetory;
        }
        public async Task<List<Models.Entities.Inventory>> Handle(GetAllCommand request, CancellationToken cancellationToken)
        {
            return await invetory.Get();
        }
    }
}
