/*
 * The contract that GetExistVatNumbersHandler awaits to get its list of strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorvaTec.Application.Interfaces
{
    public interface ICustomer
    {
        Task<List<string>> GetExistVatNumbers();
    }
}
