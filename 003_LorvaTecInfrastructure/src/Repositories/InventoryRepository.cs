/*
 * Tracks an inventory count across two SQL Server databases. Scanned items are written to the
 * Inventory table of the Shop database. The DefalutConnection database holds an inventuraList
 * table of pending stock rows that share a scanned item's name but not its barcode.
 * InsertOneRecord creates or updates that list, Get returns both sets together, RemoveLastOne
 * deletes one scanned row, and Clear empties Inventory and drops the list. Every connection fills
 * the {0} and {1} slots of its configured connection string with the user name and password
 * decrypted once in the constructor.
 */
using Dapper;
using LorvaTec.Application.Interfaces;
using Microsoft.Extensions.Configuration;
using Models.Entities;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace LorvaTec.Infrastructure.Repositories
{
    public class InventoryRepository : IInvetory
    {
        private readonly IConfiguration configuration;
        private const string TableName = "Inventory";

        /// <summary>
        /// Decrypts the userid and password settings after turning each '~' back into '='. If
        /// either setting is missing, Replace throws and the repository cannot be constructed.
        /// </summary>
        public InventoryRepository(IConfiguration configuration)
        {
            this.configuration = configuration;
            var key = new byte[24]; // key placeholder
            var salt = new byte[8]; // salt placeholder
            Username = Encryption.Decrypt.Password(configuration["userid"].Replace("~", "="), key,salt);
            Password = Encryption.Decrypt.Password(configuration["password"].Replace("~", "="), key, new byte[8] /* salt placeholder */);
        }
        public string Username { get; }
        public string Password { get; }
        public async Task<string> InsertOneRecord(Inventory inventory)
        {
            StringBuilder sb_FieldName = new StringBuilder();
            StringBuilder sb_FieldValue = new StringBuilder();
            foreach (var prop in inventory.GetType().GetProperties())
            {
                sb_FieldName.Append(prop.Name).Append(",");
                sb_FieldValue.Append("@").Append(prop.Name).Append(",");
            }
            sb_FieldName.Remove(sb_FieldName.Length - 1, 1);
            sb_FieldValue.Remove(sb_FieldValue.Length - 1, 1);
            var sql = $"insert into {TableName}  ({sb_FieldName}) values ({sb_FieldValue});";
            try
            {
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
                {
                    // ExecuteAsync returns the number of affected rows, not a generated key, so a
                    // successful insert reports "OK 1 Added".
                    var id = await connection.ExecuteAsync(sql, inventory);
                    using (SqlConnection Sklad = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), Username, Password)))
                    {
                        Sklad.Open();
                        // Checks whether the pending list exists. HasRows is read inside the
                        // using, so the reader is closed before the same connection runs its next
                        // command.
                        sql = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'inventuraList';";
                        bool hasRows;
                        using (SqlCommand cmd = new SqlCommand(sql, Sklad))
                        {
                            using (SqlDataReader reader = cmd.ExecuteReader())
                                hasRows = reader.HasRows;
                        }
                        if (!hasRows)
                        {
                            // On the first scan, SELECT INTO creates inventuraList. It fills the
                            // table with the other rows of the same name from the table named by
                            // the UseTable setting: a different barcode, not reserved, and a
                            // nonzero surplus.
                            sql = $"select nazov,cena,barcode,kod,surplus into inventuraList from {configuration["UseTable"]} where nazov=@nazov and barcode<>@barcode and reserved='false' and surplus<>0;";
                            using (SqlCommand cmd1 = new SqlCommand(sql, Sklad))
                            {
                                cmd1.Parameters.AddWithValue("@nazov", inventory.Nazov ?? string.Empty);
                                cmd1.Parameters.AddWithValue("@barcode", inventory.Barcode ?? string.Empty);
                                cmd1.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            // On later scans a barcode already on the list is deleted, since it
                            // has now been counted. Both parameters are added here although this
                            // query uses only @barcode, because the command is reused below for
                            // the name lookup.
                            sql = "select top 1 surplus from inventuraList where barcode=@barcode;";
                            using (SqlCommand cmd2 = new SqlCommand(sql, Sklad))
                            {
                                cmd2.Parameters.AddWithValue("@nazov", inventory.Nazov ?? string.Empty);
                                cmd2.Parameters.AddWithValue("@barcode", inventory.Barcode ?? string.Empty);
                                if (cmd2.ExecuteScalar() != null)
                                {
                                    cmd2.CommandText = "delete from inventuraList where barcode=@barcode;";
                                    cmd2.ExecuteNonQuery();
                                }
                                else
                                {
                                    // If the barcode is not on the list, the name's other rows are
                                    // appended only when no row of that name remains. This keeps a
                                    // name from being loaded twice while its rows are still
                                    // pending.
                                    cmd2.CommandText = "select top 1 surplus from inventuraList where nazov=@nazov;";
                                    if (cmd2.ExecuteScalar() == null)
                                    {
                                        sql = $"insert into inventuraList select  nazov,cena,barcode,kod,surplus from {configuration["UseTable"]} where nazov=@nazov and barcode<>@barcode and reserved='false' and surplus<>0;";
                                        cmd2.CommandText = sql;
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                            }
                        }
                    }
                    return $"OK {id} Added";
                }
            }
            catch (System.Exception ex)
            {
                // Errors are returned as the message text rather than thrown, so callers tell
                // success from failure by the "OK" prefix. A row already inserted into Inventory
                // stays there when a later step fails.
                return ex.Message;
            }
        }
        /// <summary>
        /// Deletes every scanned row and drops inventuraList only when at least one row was
        /// deleted, for example returning "OK 12 deleted!". If Inventory was already empty, the
        /// list is left in place. If the list does not exist, the drop fails after the delete has
        /// run, and that error message is returned.
        /// </summary>
        public async Task<string> Clear()
        {
            var delete = $"delete from {TableName};";
            try
            {
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
                {
                    var result = await connection.ExecuteAsync(delete);
                    if (result > 0)
                    {
                        using (SqlConnection Sklad = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), Username, Password)))
                        {
                            Sklad.Open();
                            using (SqlCommand cmd = new SqlCommand("drop table inventuraList;", Sklad))
                            {
                                await cmd.ExecuteNonQueryAsync();
                            }
                        }
                    }
                    return $"OK {result} deleted!";
                }
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns the scanned rows first, then any pending rows from inventuraList mapped onto
        /// Inventory. Only the properties matching nazov, cena, barcode, kod and surplus are
        /// filled, and Byuser is set to a fixed label so the two kinds of row can be told apart.
        /// </summary>
        public async Task<List<Inventory>> Get()
        {
            var query = $"select * from {TableName};";
            try
            {
                List<Inventory> Result = new List<Inventory>();
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
                {
                    var items = await connection.QueryAsync<Inventory>(query);
                    Result = items.ToList();
                }
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), Username, Password)))
                {
                    // Before the first scan there is no inventuraList, so only the counted rows are returned.
                    if ((await connection.QueryAsync("SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'inventuraList';")).Any())
                    {
                        var items = await connection.QueryAsync<Inventory>($"select * from inventuraList");
                        foreach (var item in items)
                            item.Byuser = "未盘点";
                        Result.AddRange(items);
                    }
                }
                return Result;
            }
            catch (System.Exception)
            {
                // Any failure gives null rather than a partial list.
                return null;
            }
        }

        /// <summary>
        /// Deletes a scanned row only when both Id and Barcode match, so an id paired with another
        /// barcode removes nothing and returns "0 Records deleted". inventuraList is not touched,
        /// so the removed item does not go back onto the pending list.
        /// </summary>
        public async Task<string> RemoveLastOne(int id, string barcode)
        {
            var query = $"delete from {TableName} where Id=@Id and Barcode=@Barcode;";
            try
            {
                using (SqlConnection connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
                {
                    var result = await connection.ExecuteAsync(query, new { id, barcode });
                    return result>0?"OK":"0 Records deleted";
                }
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
