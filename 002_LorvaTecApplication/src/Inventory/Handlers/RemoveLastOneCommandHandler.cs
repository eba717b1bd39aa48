/*
 * Handles RemoveLastOneCommand by passing its Id and then its Barcode to IInvetory.RemoveLastOne
 * and returning that string. Neither value is checked here, so null or zero reaches the store as
 * given.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Inventory.Commands;
using Microsoft.Extensions.DependencyInjection;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Inventory.Handlers
{
    class RemoveLastOneCommandHandler : IRequestHandler<RemoveLastOneCommand, string>
    {
        private readonly IInvetory invetory;

        public RemoveLastOneCommandHandler(IInvetory invetory)
        {
            this.invetory = invetory;
        }
        public async Task<string> Handle(RemoveLastOneCommand request, CancellationToken cancellationToken)
        {
            return await invetory.RemoveLastOne(request.Id,request.Barcode);
        }
    }
}
