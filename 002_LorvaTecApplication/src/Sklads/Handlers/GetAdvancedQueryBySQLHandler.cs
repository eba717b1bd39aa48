/*
 * Runs caller-supplied SQL text against a named database through the Sklads repository and hands
 * back the resulting DataTable; the handler forwards Sql and DatabaseName unchanged and adds no
 * logic of its own.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Queries;
using MediatR;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetAdvancedQueryBySQLHandler : IRequestHandler<GetAdvancedQueryBySQL, DataTable>
    {
        public GetAdvancedQueryBySQLHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<DataTable> Handle(GetAdvancedQueryBySQL request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.GetAdvancedQueryBySql(request.Sql,request.DatabaseName);
        }
    }
}
