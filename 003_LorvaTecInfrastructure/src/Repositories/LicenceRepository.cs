/*
 * Reads and writes the licence record in the database named by the Licence connection string,
 * using credentials decrypted the same way as in InventoryRepository. Each read takes the top row
 * of Licence with no ordering. UserId and UserName return the exception message in place of a
 * value, LastQueryAt falls back to fixed dates, and SetLastQuery and EndDate rethrow.
 */
using Dapper;
using LorvaTec.Application.Interfaces;
using Microsoft.Extensions.Configuration;
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading.Tasks;

namespace LorvaTec.Infrastructure.Repositories
{
    public class LicenceRepository : ILicenceId
    {
        private readonly IConfiguration configuration;

        /// <summary>
        /// Because decryption runs here, a missing userid or password setting fails construction
        /// and therefore resolution from the container.
        /// </summary>
        public LicenceRepository(IConfiguration configuration)
        {
            this.configuration = configuration;
            var key = new byte[24]; // key placeholder
            var salt= new byte[8]; // salt placeholder
            Username = Encryption.Decrypt.Password(configuration["userid"].Replace("~", "="), key, salt);
            Password = Encryption.Decrypt.Password(configuration["password"].Replace("~", "="), key, new byte[8] /* salt placeholder */);
        }
        public string Username { get; }
        public string Password { get; }

        /// <summary>
        /// On failure the exception message is returned as though it were the id. When the table is
        /// empty the result is null.
        /// </summary>
        public async Task<string> UserId()
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Licence"), Username, Password)))
                {
                    return await connection.ExecuteScalarAsync<string>("select top 1 UserID from Licence");
                }
            }
            catch (Exception ex) { return ex.Message; }
        }
        public async Task<string> UserName()
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Licence"), Username, Password)))
                {
                    return await connection.ExecuteScalarAsync<string>("select top 1 UserName from Licence");
                }
            }
            catch (Exception ex) { return ex.Message; }
        }
        /// <summary>
        /// The stored date is encrypted with the user id, so UserId is queried first and passed to
        /// WebLicence, and the decrypted text is parsed with en-US rules, with month before day. An
        /// empty or missing value gives ten days before today, and any error, including a failed
        /// parse, gives today.
        /// </summary>
        public async Task<DateTime> LastQueryAt()
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Licence"), Username, Password)))
                {
                    var result= await connection.ExecuteScalarAsync<string>("select top 1 LastQueryDate from Licence");
                    if (string.IsNullOrWhiteSpace(result))
                        return System.DateTime.Today.AddDays(-10);
                    else
                    {
                        var uid = await UserId();
                        return System.DateTime.Parse(Encryption.Decrypt.WebLicence(result, uid),CultureInfo.GetCultureInfo("en-US"));
                    }
                }
            }
            catch (Exception) { return System.DateTime.Today; }
        }
        /// <summary>
        /// Updates LastQueryDate in every Licence row, since the statement has no WHERE clause.
        /// dateStr is stored as given, and LastQueryAt later decrypts it with the user id. The
        /// method returns a message instead of throwing when no row was updated.
        /// </summary>
        public async Task<string> SetLastQuery(string dateStr)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Licence"), Username, Password)))
                {
                    return (await connection.ExecuteAsync("update Licence set LastQueryDate=@LastQuery", new { LastQuery = dateStr })) > 0 ? "OK" : "LastQueryAt not updated!";
                }
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Unlike UserId and UserName, failures here propagate to the caller instead of becoming a
        /// return value.
        /// </summary>
        public async Task<DateTime> EndDate()
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Licence"), Username, Password)))
                {
                    return await connection.ExecuteScalarAsync<DateTime>("select top 1 EndDate from Licence");
                }
            }
            catch (Exception ex) { throw ex; }
        }
    }
}
