/*
 * Request for AvailableCode entries for a given Code, handled by GetAvailableCodesHandler.
 */
using Models.App;
using Models.Entities;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetAvailableCodes : IRequest<List<AvailableCode>>
    {
        public string Code { get; set; }
    }

    
}
