/*
 * Request carrying a Name, answered with an AvailableElement list by GetElementCommandHandler.
 */
using Models.App;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetElementCommand : IRequest<List<AvailableElement>>
    {
        public string Name { get; set; }
    }

    
}
