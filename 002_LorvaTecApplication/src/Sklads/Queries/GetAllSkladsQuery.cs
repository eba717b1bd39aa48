/*
 * Parameterless request for all Sklad records as a SkladDto list.
 */
using LorvaTec.Application.Sklads.Dto;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetAllSkladsQuery : IRequest<List<SkladDto>>{}
    
}
