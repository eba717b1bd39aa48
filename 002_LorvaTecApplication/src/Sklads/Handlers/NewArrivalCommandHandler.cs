/*
 * Records a new arrival: AutoMapper turns the command into a NewArrivals entity, which is passed
 * to the Sklads repository's NewArrival, and that call's string result is returned.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class NewArrivalCommandHandler : IRequestHandler<NewArrivalCommand, string>
    {
        private readonly IUnitofWork unitofWork;
        private readonly IMapper mapper;

        public NewArrivalCommandHandler(IUnitofWork unitofWork,IMapper mapper)
        {
            this.unitofWork = unitofWork;
            this.mapper = mapper;
        }

        public async Task<string> Handle(NewArrivalCommand request, CancellationToken cancellationToken)
        {
            // When validation runs, NewArrivalCommandValidator requires Quantity, Barcode and
            // ExpiryDate on the command mapped here.
            var data = mapper.Map<Models.Entities.NewArrivals>(request);
            return await unitofWork.Sklads.NewArrival(data);
        }
    }
    
}
