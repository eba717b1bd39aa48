/*
 * Looks up AvailableCode entries for the request's Code by delegating to the Sklads repository;
 * the list it returns is passed back without mapping or filtering.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Queries;
using Models.Entities;
using MediatR;
using Models.App;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetAvailableCodesHandler : IRequestHandler<GetAvailableCodes, List<AvailableCode>>
    {
        public GetAvailableCodesHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
            
        }

        /// <summary>
        /// Exposes the injected unit of work; Handle reads it on every request.
        /// </summary>
        public IUnitofWork UnitofWork { get; }

        public async Task<List<AvailableCode>> Handle(GetAvailableCodes request, CancellationToken cancellationToken)
        {
           return await UnitofWork.Sklads.GetAvailableCodes(request.Code);
        }
    }
}
