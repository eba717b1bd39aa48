/*
 * Stores shopping documents in SQL Server through Dapper. Each document has a header row in
 * ShoppingListSummary, holding the user label, creation time and total (Suma), and item rows in
 * ShoppingList linked by DocumentId. The constructor decrypts the database credentials once, and
 * each public method formats them into the "Shop" connection string on a new connection. Insert
 * and update statements get their column lists from entity properties by reflection, so property
 * names must match table columns. Most outcomes are strings: "OK" or "OK {id}" on success,
 * otherwise collected exception messages; the two read methods return null on a query error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Commands;
using Microsoft.Extensions.Configuration;
using Dapper;
using System.Threading.Tasks;
using Models.Entities;

namespace LorvaTec.Infrastructure.Repositories
{
    /// <summary>
    /// Each public method creates and disposes its own SqlConnection; the private item helpers run
    /// on the connection their caller passes in.
    /// </summary>
    public class ShoppingListRepository : IShoppingList
    {
        /// <summary>
        /// Some queries below spell the table names literally instead of using these constants, so
        /// changing a constant does not change every statement.
        /// </summary>
        private const string TableShoppingListSummary = "ShoppingListSummary";
        private const string TableShoppingList = "ShoppingList";
        private readonly IConfiguration configuration;
        public ShoppingListRepository(IConfiguration configuration)
        {
            this.configuration = configuration;
            var salt = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            var key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            // Each '~' in the configured value is turned back into '=' before decryption, so
            // configuration holds the encoded text with tildes; the decrypted results fill
            // Username and Password for every connection string.
            Username = Encryption.Decrypt.Password(configuration["userid"].Replace("~","="), salt, key);
            Password = Encryption.Decrypt.Password(configuration["password"].Replace("~", "="), salt,
                new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 ,0x00});
        }

        public string Username { get; }
        public string Password { get; }

        /// <summary>
        /// The total is the sum of PriceAfterDiscount × Quantity over all items, e.g. items 2.50×4
        /// and 1.00×3 give 13.00. The header is inserted first, and its new DocumentId is then
        /// stamped on the items before they are inserted. The method returns "OK {id}" or an error
        /// text; if only the item insert fails, the header row stays in the table.
        /// </summary>
        public async Task<string> AddNew(AddNewCommand summary)
        {
            var sumDocument = summary.ShoppingLists.Select(shopList => new { Suma = shopList.PriceAfterDiscount * (decimal)shopList.Quantity }).Sum(d=>d.Suma);
            var newSummary = new ShoppingListSummary
            {
                ByUser = summary.ByUser,
                DateCreate = DateTime.Now,
                Suma = sumDocument
            };
            var sbFields = new StringBuilder();
            var sbParams = new StringBuilder();
            // Every property except DocumentId becomes a column and a parameter. If ByUser,
            // DateCreate and Suma were the only other properties, this would give
            // "ByUser,DateCreate,Suma" and "@ByUser,@DateCreate,@Suma".
            foreach (var item in newSummary.GetType().GetProperties())
            {
                if(item.Name != "DocumentId")
                {
                    sbFields.Append(item.Name).Append(",");
                    sbParams.Append("@").Append(item.Name).Append(",");
                }
            }
            // Drops the trailing comma; with no properties appended, Length - 1 would be negative
            // and Remove would throw.
            sbFields.Remove(sbFields.Length - 1, 1);
            sbParams.Remove(sbParams.Length - 1, 1);

            // The OUTPUT clause returns the DocumentId that the database assigned to the new row,
            // which ExecuteScalarAsync reads as an int.
            var sqlHeader =$"insert into {TableShoppingListSummary}  ({sbFields}) output inserted.DocumentId values ({sbParams});";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                int NewDocumentId = 0;
                try
                {
                    connection.Open();
                    NewDocumentId = await connection.ExecuteScalarAsync<int>(sqlHeader, newSummary);
                }
                catch (Exception e)
                {
                    // On failure, returns the SQL text, message and stack trace instead of
                    // throwing, and no items are inserted.
                    return sqlHeader + System.Environment.NewLine + e.Message + e.StackTrace;
                }
                
                // The stamp must come first because InsertShopList writes each item's own
                // DocumentId property into the row.
                SetDocumentId(summary.ShoppingLists, NewDocumentId);
                var result = await InsertShopList(summary.ShoppingLists, connection);
                // InsertShopList returns exactly "OK" only when every item was written without
                // error.
                if (result.Equals("OK"))
                    return $"OK {NewDocumentId}";
                else
                    return result;
            }
        }

        /// <summary>
        /// Changes the caller's item objects in place.
        /// </summary>
        private static void SetDocumentId(List<ShoppingList> shoppingLists, int NewDocumentId){
            foreach (var item in shoppingLists)
            {
                item.DocumentId = NewDocumentId;
            }
        }

        /// <summary>
        /// All ShoppingList properties, including DocumentId and Id, become columns. Items are
        /// inserted one by one. When an insert fails, the QuantityConvert column is added if it is
        /// missing, and the insert is tried once more. Rows written earlier are kept. The result is
        /// "OK", or the collected error messages, one per line.
        /// </summary>
        private async Task<string> InsertShopList(List<ShoppingList>   shoppingLists, SqlConnection connection)
        {
            var sbFields = new StringBuilder();
            var sbParams = new StringBuilder();
            ShoppingList sl = new ShoppingList();
            foreach (var item in sl.GetType().GetProperties())
            {
                sbFields.Append(item.Name).Append(",");
                sbParams.Append("@").Append(item.Name).Append(",");
            }
            sbFields.Remove(sbFields.Length - 1, 1);
            sbParams.Remove(sbParams.Length - 1, 1);
            var sql = $"insert into {TableShoppingList} ({sbFields}) values ({sbParams});";
            string erro = string.Empty;
            foreach (var list in shoppingLists)
            {
                var failed = false;
                try
                {
                    await connection.ExecuteAsync(sql, list);
                }
                catch (Exception)
                {
                    failed = true;
                }
                if (failed)
                {
                    // The always-false filter returns no rows but still carries column metadata,
                    // which gives the table's current column names.
                    var reader = await connection.ExecuteReaderAsync("select * from ShoppingList  where 1=0;");
                    var columns = Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetName(i)).ToList();
                    reader.Close();
                    // The retry below runs whether or not the column was missing, so a failure
                    // with any other cause is also tried twice, and only the retry's message is
                    // recorded.
                    if (!columns.Contains("QuantityConvert"))
                    {
                        try
                        {
                            await connection.ExecuteAsync("alter  table ShoppingList add QuantityConvert nvarchar(255);");
                        }
                        catch (Exception e)
                        {
                            erro = erro + e.Message + System.Environment.NewLine;
                        }
                    }
                    try
                    {
                        await connection.ExecuteAsync(sql, list);
                    }
                    catch (Exception e)
                    {
                        erro = erro + e.Message + System.Environment.NewLine;
                    }
                }
            }
            return string.IsNullOrEmpty(erro) ? "OK" : erro;
        }

        /// <summary>
        /// Deletes the header, then the items, on the same connection. Row counts are not checked,
        /// so an unknown id still yields "OK". If the header delete throws, the items are left
        /// untouched.
        /// </summary>
        public async Task<string> DeleteOne(int documentId)
        {
            var sql = $"delete from ShoppingListSummary where DocumentId=@DocumentId;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                try
                {
                    await connection.ExecuteAsync(sql, new { DocumentId = documentId });
                    return await DeleteShoplist(documentId, connection);
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }
        }

        /// <summary>
        /// Removes every item of the document and returns "OK" or the exception message; DeleteOne,
        /// UpdateOne and DeleteAll all rely on the exact "OK" text.
        /// </summary>
        private static async Task<string> DeleteShoplist(int documentId, SqlConnection connection)
        {
            var sql = $"delete from ShoppingList where DocumentId=@DocumentId;";
            try
            {
                await connection.ExecuteAsync(sql, new { DocumentId = documentId });
            }
            catch (Exception e)
            {
                return e.Message;
            }
            return "OK";
        }

        /// <summary>
        /// With OnlyPrinted false only unprinted lists are returned, treating a NULL isPrinted
        /// as unprinted; with true only printed ones are returned. Returns null on error.
        /// </summary>
        public async Task<List<ShoppingListSummary>> GetAll(bool OnlyPrinted=false)
        {
            // isPrinted is compared against the strings 'true' and 'false'.
            string cond= OnlyPrinted? " where isPrinted='true'": " where (isPrinted is Null or isPrinted='false')";
            var sql = $"select * from {TableShoppingListSummary}"+cond;
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                // Open sits outside the try, so a connection failure propagates as an exception
                // instead of producing null.
                connection.Open();
                try
                {
                    var result = await connection.QueryAsync<ShoppingListSummary>(sql);
                    return result.ToList();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return null;
                }
            }
        }

        public async Task<List<ShoppingList>> GetOne(int documentId)
        {
            // Returns only the item rows; an unknown document gives an empty list, not null.
            var sql = $"select * from {TableShoppingList} where DocumentID=@DocumentID;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                connection.Open();
                try
                {
                    var result = await connection.QueryAsync<ShoppingList>(sql, new { DocumentID = documentId });
                    return result.ToList();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Recomputes the total from the submitted items and rewrites the header, which also resets
        /// DateCreate to the current time. It then deletes all existing items and inserts the
        /// submitted ones under the same DocumentId. If no header row matches, nothing else is
        /// touched and a not-found message is returned.
        /// </summary>
        public async Task<string> UpdateOne(UpdateOneCommand summary)
        {
            var sumDocument = summary.ShoppingLists.Select(shopList => new { Suma = shopList.PriceAfterDiscount * (decimal)shopList.Quantity }).Sum(d => d.Suma);
            var newSummary = new ShoppingListSummary
            {
                DocumentId = summary.DocumentId,
                ByUser = summary.ByUser,
                DateCreate = DateTime.Now,
                Suma = sumDocument
            };
            var sbFields = new StringBuilder();
            foreach (var item in newSummary.GetType().GetProperties())
            {
                if (item.Name != "DocumentId")
                {
                    // Builds "Name=@Name" pairs for the SET clause, leaving DocumentId for the
                    // WHERE clause.
                    sbFields.Append(item.Name).Append("=@").Append(item.Name).Append(",");
                }
            }
            sbFields.Remove(sbFields.Length - 1, 1);

            var sqlHeader = $"update {TableShoppingListSummary} set {sbFields} where DocumentId=@DocumentId;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                try
                {
                    connection.Open();
                    int rows = await connection.ExecuteAsync(sqlHeader, newSummary);
                    if (rows == 0)
                        return $"DocumentId:{summary.DocumentId} is not found!";
                }
                catch (Exception e)
                {
                    return e.Message;
                }
                var result= await DeleteShoplist(summary.DocumentId, connection);
                if (result.StartsWith("OK"))
                {
                    SetDocumentId(summary.ShoppingLists, summary.DocumentId);
                    return await InsertShopList(summary.ShoppingLists, connection);
                }
                else
                    return result;
            }
        }

        /// <summary>
        /// Builds one item by copying each ShoppingList property from the same-named command
        /// property. DocumentId 0 starts a new document through AddNew. Otherwise the item is
        /// inserted and its value added to the stored total, e.g. Suma 10.00 plus an item 3.00×2
        /// gives 16.00. ByUser is overwritten with the command's value.
        /// </summary>
        public async Task<string> AddOneProduct(AddOneProductCommand oneProduct)
        {
            var shoppingList = new ShoppingList();
            foreach (var property in shoppingList.GetType().GetProperties())
            {
                // Every ShoppingList property needs a same-named property on the command,
                // otherwise FirstOrDefault yields null and GetValue throws a
                // NullReferenceException.
                property.SetValue(shoppingList, oneProduct.GetType().GetProperties().Where(o => o.Name == property.Name).FirstOrDefault().GetValue(oneProduct));
            }
            if (oneProduct.DocumentId == 0)
            {
                var newDocument = new AddNewCommand
                {
                    ByUser = oneProduct.ByUser,
                    ShoppingLists = new List<ShoppingList> { shoppingList }
                };
                return await AddNew(newDocument);
            }
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                connection.Open();
                List<ShoppingList> shoppingLists = new List<ShoppingList> { shoppingList };
                string InsertResult = await InsertShopList(shoppingLists, connection);
                // The header total changes only after the item row was written.
                if (!InsertResult.Equals("OK"))
                    return InsertResult;
                var sql ="select Suma from ShoppingListSummary where DocumentId=@DocumentId";
                var sumDocument = await connection.ExecuteScalarAsync<decimal>(sql, new { DocumentId = shoppingList.DocumentId });
                sumDocument += shoppingList.PriceAfterDiscount*(decimal)shoppingList.Quantity;
                sql = "update ShoppingListSummary set Suma=@Suma, ByUser=@ByUser where DocumentId=@DocumentId";
                await connection.ExecuteAsync(sql, new { Suma = sumDocument, oneProduct.ByUser , shoppingList.DocumentId });
                return InsertResult;
            }
        }

        public async Task<string> MarkAsPrinted(int documentId)
        {
            // The affected row count is not checked, so "OK" is returned even when no document
            // matches.
            var sql = $"update ShoppingListSummary set isPrinted='true' where DocumentId=@DocumentId;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                try
                {
                    await connection.ExecuteAsync(sql, new { DocumentId = documentId });
                    return "OK";
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }
        }

        /// <summary>
        /// Printed is formatted into the SQL as "True" or "False". Headers whose isPrinted is NULL
        /// match neither value, unlike in GetAll. Each matching document's items are removed, then
        /// the headers. The result lists each DeleteShoplist outcome on its own line, followed by
        /// the header count, e.g. "OK\nOK\n2" for two documents.
        /// </summary>
        public async Task<string> DeleteAll(bool Printed=true)
        {
            var sql = $"select DocumentId from {TableShoppingListSummary} where isPrinted='{Printed}';";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                try
                {
                    var documentIds = await connection.QueryAsync<int>(sql);
                    string erroResult = string.Empty;
                    foreach (var item in documentIds)
                    {
                        erroResult += await DeleteShoplist(item, connection)+System.Environment.NewLine;
                    }

                    sql = $"delete from {TableShoppingListSummary} where isPrinted='{Printed}';";
                    var rows =await connection.ExecuteAsync(sql);
                    erroResult += rows.ToString();
                    return erroResult;
                }catch (Exception e)
                {
                    return e.Message;
                }
            }
        }

        /// <summary>
        /// Removes one item and takes its value off the header total, e.g. Suma 20.00 minus an item
        /// 2.50×2 leaves 15.00. A missing item makes QueryFirstAsync throw, so the caller then
        /// receives the exception message rather than "No Record deleted".
        /// </summary>
        public async Task<string> DeleteOne(int documentId, int Id)
        {
            var sql = $"select PriceAfterDiscount,Quantity from ShoppingList where DocumentId=@DocumentId and Id=@Id;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                try
                {
                    var shoppingListItem = await connection.QueryFirstAsync(sql, new { DocumentId = documentId, Id = Id });
                    if(shoppingListItem != null)
                    {
                        // The row comes back as a dynamic object, so both columns are converted to
                        // decimal before they are multiplied.
                        decimal Spolu = Convert.ToDecimal(shoppingListItem.PriceAfterDiscount) * Convert.ToDecimal(shoppingListItem.Quantity);

                        sql = $"delete from ShoppingList where DocumentId=@DocumentId and Id=@Id;";
                        int rows = await connection.ExecuteAsync(sql, new { DocumentId = documentId, Id = Id });
                        if (rows>0)
                        {
                            sql = "select Suma from ShoppingListSummary where DocumentId=@DocumentId";
                            decimal sumDocument = await connection.ExecuteScalarAsync<decimal>(sql, new { DocumentId = documentId });
                            sumDocument -= Spolu;
                            // The header is deleted as well only when no items remain; items
                            // priced at zero can bring the total to zero while others remain.
                            if (await connection.ExecuteScalarAsync<int>("select count(*) from ShoppingList where DocumentId=@DocumentId", new { DocumentId = documentId }) == 0)
                            {
                                sql = $"delete from ShoppingListSummary where DocumentId=@DocumentId";
                                await connection.ExecuteAsync(sql, new { DocumentId = documentId });
                            }
                            else
                            {
                                sql = "update ShoppingListSummary set Suma=@Suma where DocumentId=@DocumentId";
                                await connection.ExecuteAsync(sql, new { Suma = sumDocument, DocumentId=documentId });
                            }
                            return "OK";
                        }
                    }
                    
                    return "No Record deleted";
                    
                }catch (Exception e)
                {
                    return e.Message;
                }
            }
        }
        /// <summary>
        /// Replaces the OldTableId prefix of user labels with NewTableId, e.g. with "T1" and "T9"
        /// the label "T1_2" becomes "T9_2". Each distinct matching label is updated separately, and
        /// the method returns true only when at least one header row changed.
        /// </summary>
        public async Task<bool> UpdateNickName(string OldTableId, string NewTableId)
        {
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("Shop"), Username, Password)))
            {
                var sql = "Select distinct ByUser from [ShoppingListSummary] where byuser like @Pattern;";
                // In LIKE, "_" and "%" are wildcards, so only labels that begin with OldTableId + "_" are kept.
                var results = (await connection.QueryAsync<string> (sql, new { Pattern = OldTableId + "_%" }))
                    .Where(result => result.StartsWith(OldTableId + "_", StringComparison.OrdinalIgnoreCase));
                if (results.Count() > 0)
                {
                    sql = "update [ShoppingListSummary] set byuser=@NewTable where byuser=@OldTableId";
                    int rowCnt = 0;
                    foreach (var result in results)
                    {
                        // The Substring keeps everything after the old prefix, including the
                        // underscore, so only the prefix changes.
                        var NewTableValue = NewTableId + result.Substring(OldTableId.Length);
                        rowCnt += await connection.ExecuteAsync(sql, new {NewTable =NewTableValue, OldTableId = result });
                    }
                    return rowCnt > 0;
                }
                return false;
            }
        }
    }
}
