/*
 * Stores and edits proof-reading documents in SQL Server through Dapper: a header row in
 * ProofReading and its product lines in ProofReadingDetails, linked by ProofId. The constructor
 * decrypts the database credentials once, and every method formats them into the
 * "DefalutConnection" string and opens its own connection. Creating a document inserts the header,
 * takes back the generated ProofId and stamps it onto each line before inserting that line.
 * Deleting the last line of a document also deletes its header. The write methods mostly report
 * their outcome as a string, "OK" on success or a message otherwise, instead of throwing.
 */
using LorvaTec.Application.Interfaces;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading.Tasks;

using Dapper;
using Encryption;

using LorvaTec.Application.ProofReadings.Dtos;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using System.Data.SqlClient;
using Models.Entities;
using System.Linq;

namespace LorvaTec.Infrastructure.Repositories
{
    internal class ProofReadingRepository : IProofReading
    {
        /// <summary>
        /// Kept so that each method can read the connection-string template when it opens its
        /// connection.
        /// </summary>
        private readonly IConfiguration configuration;
        public ProofReadingRepository(IConfiguration configuration)
        {
            byte[] KEY = new byte[24], IV = new byte[8];
            // Tildes in the configured values are turned back into '=' before decryption. The
            // plain results fill the connection-string template through string.Format in every
            // method. If either setting is missing, Replace throws and the repository cannot be
            // built.
            username = Decrypt.Password(configuration["userid"].Replace("~", "="), KEY, IV);
            password = Decrypt.Password(configuration["password"].Replace("~", "="), KEY,
                       new byte[8]);
            this.configuration = configuration;
        }

        public string username { get; }
        public string password { get; }
        /// <summary>
        /// Returns "OK", or the exception message when the insert fails. ProofId must already be
        /// set on the item; CreateNewProofReading does this before calling.
        /// </summary>
        public async Task<string> InsertOneProduct(ProofReading item)
        {
            var sql = "insert into ProofReadingDetails (ProofId,Id,Nazov,Cena,PovCena,Barcode,Mnozstvo,Kod,Element,Class,Surplus,VIPnoDiscount,Barcode2nd,Conv2ndtoBarcode,BarcodeType,DPHType,PurchasePrice,Dozen,Box,Cena2,WarningAt,MoreSurplus) values(@ProofId,@Id,@Nazov,@Cena,@PovCena,@Barcode,@Mnozstvo,@Kod,@Element,@Class,@Surplus,@VIPnoDiscount,@Barcode2nd,@Conv2ndtoBarcode,@BarcodeType,@DPHType,@PurchasePrice,@Dozen,@Box,@Cena2,@WarningAt,@MoreSurplus)";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();

                try
                {
                    // Dapper binds each anonymous-object property to the @ parameter of the same
                    // name, so a column added to the SQL needs a matching property here.
                    await connection.ExecuteAsync(sql, new
                    {
                        item.ProofId,
                        item.Id,
                        item.Nazov,
                        item.Cena,
                        item.PovCena,
                        item.Barcode,
                        item.Mnozstvo,
                        item.Kod,
                        item.Element,
                        item.Class,
                        item.Surplus,
                        item.VIPnoDiscount,
                        item.Barcode2nd,
                        item.Conv2ndtoBarcode,
                        item.BarcodeType,
                        item.DPHType,
                        item.PurchasePrice,
                        item.Dozen,
                        item.Box,
                        item.Cena2,
                        item.WarningAt,
                        item.MoreSurplus
                        
                    });
                    return "OK";
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }
        }
        /// <summary>
        /// ExecuteScalarAsync yields null when no header matches. A query error also gives false,
        /// so a failed lookup reads as "not existing".
        /// </summary>
        private async Task<bool> IsExistProof(int id)
        {
            var sql = "select createDate from ProofReading where proofId=@Id";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                try
                {
                    var data = await connection.ExecuteScalarAsync(sql, new { Id = id });
                    return data != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        public async Task<string> CreateNewProofReading(ProofReadingSummary newProof)
        {
            // A positive ProofId is only checked for a clash. The new header still gets the
            // generated id from the OUTPUT clause: submitting ProofId 7 when no header 7 exists
            // creates a document under the next generated id, not 7.
            if(newProof.ProofId > 0)
            {
                if (await IsExistProof(newProof.ProofId))
                    return $"ID:{newProof.ProofId} is Exist;记录已存在!";
            }
            var sql = "insert into proofReading (WareHouseName,ByUser,CreateDate) output inserted.ProofId values(@WareHouseName,@ByUser,@CreateDate)";

            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();

                try
                {
                    // The OUTPUT clause returns the new header's ProofId as the single scalar,
                    // which becomes the key for every line below.
                    var proofId = await connection.ExecuteScalarAsync<int>(sql, new
                    {
                        newProof.WareHouseName,
                        newProof.ByUser,
                        CreateDate = DateTime.Now
                    });
                    if (proofId > 0)
                    {
                        var returnValue = $"OK {proofId}";

                        // Each line is stamped with the new ProofId and inserted on its own
                        // connection. A failing line overwrites returnValue, so with three lines
                        // where the second and third fail, the caller gets the third message.
                        // Lines already inserted stay in the table along with their header.
                        foreach (var item in newProof.Items)
                        {
                            item.ProofId = proofId;
                            var result = await InsertOneProduct(item);
                            if (!result.Equals("OK"))
                            {
                                returnValue = result;
                            }
                        }
                        return returnValue;
                    }
                    return "Insert Falied!";
                }
                catch (Exception e)
                {
                    // Unlike the other methods, this one appends the stack trace to the message.
                    return e.Message + e.StackTrace;
                }
            }
        }
        /// <summary>
        /// The header goes first, and details are removed only when a header row was actually
        /// deleted. For an unknown id the method returns "Not found " and leaves any detail rows
        /// with that ProofId in place. The two deletes run without a transaction.
        /// </summary>
        public async Task<string> DeleteOne(int documentId)
        {
            var sql = "delete from ProofReading where proofid=@proofId";

            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();

                try
                {
                    if (await connection.ExecuteAsync(sql, new { proofId = documentId }) > 0)
                    {
                        sql = "delete from ProofReadingDetails where proofid=@ProofId";
                        await connection.ExecuteAsync(sql, new { ProofId = documentId });
                        return "OK";
                    }

                    return "Not found ";
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }
        }
        public async Task<string> DeleteOneProduct(int documentId, int Id)
        {
            var sql = "delete from ProofReadingDetails where proofid=@proofId and id=@Id";

            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();

                try
                {
                    if (await connection.ExecuteAsync(sql, new { proofId = documentId, Id }) > 0)
                    {
                        // After one line is gone, the remaining ids of that document are read.
                        // When none remain, DeleteOne removes the header on its own connection.
                        // Example: deleting the only line of proof 5 also deletes header 5 and
                        // returns "OK".
                        sql = "select id from ProofReadingDetails where proofid=@proofId";
                        var remainingIds = await connection.QueryAsync<int>(sql, new { proofId = documentId });
                        if (remainingIds.Count() == 0)
                        {
                            var res = await DeleteOne(documentId);
                            if (res.StartsWith("OK"))
                            {
                                return "OK";
                            }
                            else
                            {
                                // Reached when DeleteOne found no header row for the now-empty
                                // document, or failed.
                                return $"{documentId} Not Found in summary";
                            }
                        }
                        return "OK";
                    }
                    // No row matched both proofid and id.
                    return "Not Deleted";
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }
        }
        /// <summary>
        /// Id 0 adds no filter and returns every header; any other value adds a ProofId condition.
        /// Headers come back with empty Items, which GetOne fills. A query error returns null
        /// rather than an empty list, so callers must tell the two apart.
        /// </summary>
        public async Task<List<ProofSummaryDto>> GetAll(int Id = 0)
        {
            var returnValue = new List<ProofSummaryDto>();
            var sql = "select * from ProofReading";
            sql += Id == 0 ? "" : " where ProofId=@Id";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();

                try
                {
                    var reader = await connection.ExecuteReaderAsync(sql, new { Id });
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            returnValue.Add(new ProofSummaryDto()
                            {
                                ByUser = reader["ByUser"]?.ToString() ?? string.Empty,
                                CreateDate = Convert.ToDateTime(reader["CreateDate"] ?? default(DateTime)),
                                ProofId = int.Parse(reader["ProofId"]?.ToString() ?? "0"),
                                WareHouseName = reader["WareHouseName"]?.ToString() ?? string.Empty,
                                Items = new List<ProofReading>()
                            });
                        }
                    }
                    reader.Close();
                    return returnValue;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Reuses GetAll with the id as filter, then picks the matching header and loads its lines
        /// into Items. With ProofId 0, GetAll returns every header and the filter keeps only one
        /// whose ProofId is 0. The result is null when no header matches, when GetAll failed, or
        /// when loading the lines throws.
        /// </summary>
        public async Task<ProofSummaryDto> GetOne(int ProofId)
        {
            var all = await GetAll(ProofId);
            var result = all?.Where(p => p.ProofId == ProofId).FirstOrDefault();
            if (result != null)
            {
                result.Items = new List<ProofReading>();
                string sql = "select * from ProofReadingdetails where proofid=@proofId";
                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();

                    try
                    {
                        // Dapper maps each detail column onto the ProofReading property of the
                        // same name.
                        var data = await connection.QueryAsync<ProofReading>(sql, new { proofId = ProofId });

                        result.Items.AddRange(data);
                        return result;
                    }
                    catch (Exception)
                    {

                    }

                }
            }
            return null;
        }
        /// <summary>
        /// Surplus is accumulated, not replaced: the stored value is read first and the incoming
        /// value is added to it. Example: stored 3 plus incoming 2 writes 5. The other listed
        /// columns are overwritten. PovCena, Barcode, Class, VIPnoDiscount, Barcode2nd,
        /// Conv2ndtoBarcode, BarcodeType, DPHType, Dozen and Box are left as they are.
        /// </summary>
        public async Task<string> UpdateOneDetail(ProofReading oneProduct)
        {
            float sum = 0;
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
               
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // When no row matches, Dapper gives the float default 0. The update then
                        // finds no row either and reports it as not effected.
                        sum = connection.ExecuteScalar<float>("select Surplus from ProofReadingDetails where ProofId=@ProofId and Id=@Id", new { oneProduct.ProofId,oneProduct.Id }, transaction);
                        transaction.Commit();
                    }
                    catch (Exception err)
                    {
                        transaction.Rollback();
                        // A read failure is rethrown instead of being turned into a message
                        // string, so this method can throw where the other write methods return
                        // text.
                        throw err;
                    }
                }
            }
            var sql = "update ProofReadingDetails set Nazov=@Nazov,Cena=@Cena,Mnozstvo=@Mnozstvo,Kod=@Kod,Element=@Element,Cena2=@Cena2,Surplus=@Surplus,WarningAt=@WarningAt,MoreSurplus=@MoreSurplus,PurchasePrice=@PurchasePrice where ProofId=@ProofId and Id=@Id";
            // The update runs on a second connection after the first has closed, so the read and
            // the write are separate steps.
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();

                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        var res = await connection.ExecuteAsync(sql, new
                        {
                            oneProduct.Nazov,
                            oneProduct.Cena,
                            oneProduct.Mnozstvo,
                            oneProduct.Kod,
                            oneProduct.Element,
                            oneProduct.Cena2,
                            Surplus = oneProduct.Surplus + sum,
                            oneProduct.WarningAt,
                            oneProduct.MoreSurplus,
                            oneProduct.PurchasePrice,
                            oneProduct.ProofId,
                            oneProduct.Id
                        }, transaction);
                        transaction.Commit();
                        // res is the number of rows changed; zero means no line matched ProofId
                        // and Id.
                        return res > 0 ? "OK" : " Not effected,没有影响任何记录！";
                    }
                    catch (Exception err)
                    {
                        transaction.Rollback();
                        return err.Message;
                    }
                }
            }
        }
        public async Task<string> UpdateOneSummary(ProofReadingSummary summary)
        {
            // Refuses to touch a header that IsExistProof cannot find. Only WareHouseName and
            // ByUser change; CreateDate stays as inserted.
            if (await IsExistProof(summary.ProofId))
            {
                var sql = "update ProofReading set WareHouseName=@WareHouseName,ByUser=@ByUser where ProofId=@ProofId";
                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();

                    try
                    {
                        var res = await connection.ExecuteAsync(sql, new { summary.WareHouseName, summary.ByUser, summary.ProofId });
                        return res > 0 ? "OK" : " Not effected,没有影响任何记录！";
                    }
                    catch (Exception e)
                    {
                        return e.Message;
                    }
                }
            }
            return $"{summary.ProofId} is not exist!不存在！";
        }
        /// <summary>
        /// Matches lines by Barcode across all documents, so one barcode can return rows from
        /// several proofs. The result is an empty list when nothing matches.
        /// </summary>
        public async Task<List<ProofReadingDetailDto>> GetDetailByBarcode(string barcode)
        {
            var sql = "select * from ProofReadingDetails where Barcode=@Barcode";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();

                try
                {

                    var data = await connection.QueryAsync<ProofReadingDetailDto>(sql, new { Barcode = barcode });
                    return data.ToList();
                }
                catch (Exception e)
                {

                    // Errors are rethrown with the same message, and the original exception is
                    // kept as the inner exception.
                    throw new Exception(e.Message, e);
                }
            }
        }
        
    }
    
}
