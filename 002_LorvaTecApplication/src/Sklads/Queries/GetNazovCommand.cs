/*
 * Request carrying a Name, answered with an AvailableNazov list by GetNazovCommandHandler.
 */
using Models.App;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetNazovCommand : IRequest<List<AvailableNazov>>
    {
        public string Name { get; set; }
    }

    
}
