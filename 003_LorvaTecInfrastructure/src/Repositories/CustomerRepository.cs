/*
 * Reads the VAT numbers already stored for clients. It opens an OLE DB connection through the ACE
 * provider to the file path held in the Customer connection string and returns every firmicdph
 * value of firmclient as a list, with duplicates and nulls kept.
 */
using Dapper;
using LorvaTec.Application.Interfaces;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Threading.Tasks;

namespace LorvaTec.Infrastructure.Repositories
{
    public class CustomerRepository : ICustomer
    {
        private readonly IConfiguration configuration;
        public CustomerRepository(IConfiguration configuration) => this.configuration = configuration;

        public async Task<List<string>> GetExistVatNumbers()
        {
            using (OleDbConnection connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + configuration.GetConnectionString("Customer") + ";"))
            {
                connection.Open();
                var str = "select firmicdph from firmclient";
                return (await connection.QueryAsync<string>(str)).ToList();
            }
        }
    }
}
