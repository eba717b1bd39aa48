/*
 * MediatR query holding a day count, answered with a list of SkladDto.
 */
using LorvaTec.Application.Sklads.Dto;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetExpiredDateList : IRequest<List<SkladDto>>
    {
        public int days { get; set; }
    }
}
