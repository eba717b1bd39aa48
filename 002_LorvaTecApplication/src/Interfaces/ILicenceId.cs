/*
 * The licence data contract. Each Licence handler forwards one request to it and returns the
 * string or DateTime result.
 */
using System;
using System.Threading.Tasks;
using Models.Entities;
namespace LorvaTec.Application.Interfaces
{
    public interface ILicenceId
    {
        Task<string> UserId();
        Task<string>UserName();

        Task<DateTime> LastQueryAt();
        Task<string> SetLastQuery(string NewDateEnc);
        Task<DateTime> EndDate();
    }
}
