/*
 * Request carrying SQL text and a database name, answered with a DataTable.
 */
using MediatR;
using System.Data;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetAdvancedQueryBySQL : IRequest<DataTable>
    {
        public string Sql { get; set; }
        public string DatabaseName { get; set; }
    }
}
