/*
 * Request for the SkladDto list returned for a given Code.
 */
using LorvaTec.Application.Sklads.Dto;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetSkladByCodeQuery : IRequest<List<SkladDto>>
    {
        public string Code { get; set; }
    }
    
}
