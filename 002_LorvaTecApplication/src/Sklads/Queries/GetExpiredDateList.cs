using LorvaTec.Application.Sklads.Dtos;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    /// <summary>
    /// Query for stock that expires within the given number of days.
    /// </summary>
    public class GetExpiredDateList:IRequest<List<SkladSummaryDto>>
    {
        public int days { get; set; }
    }
}
