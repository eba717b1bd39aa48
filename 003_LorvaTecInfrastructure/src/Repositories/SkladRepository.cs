/*
 * Stores and queries product rows in a SQL Server table named by the "UseTable" setting, using
 * Dapper for mapped queries and SqlCommand readers for reports. Each database method builds its
 * own SqlConnection from the "DefalutConnection" string, filled with credentials decrypted in the
 * constructor, so no connection or transaction outlives a call. Pictures arrive as base64:
 * SavePicture writes them as JPEG files under the web root's Images folder and rows keep only the
 * file name, which ReadPicture turns back into base64 when the file exists. Add, UpdateSurplus and
 * NewArrival log stock changes through SaveToHistory, and GetNewBarcode issues barcodes from a
 * counter in skladsetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Reflection;
using Microsoft.Extensions.Configuration;
using LorvaTec.Application.Interfaces;
using Dapper;
using System.Data;
using System.Data.SqlClient;
using Models.Entities;
using SkiaSharp;
using Microsoft.AspNetCore.Hosting;
using System.IO;
using Models.App;
using Models.App.CashRegister;
using System.Globalization;

namespace LorvaTec.Infrastructure.Repositories
{
    /// <summary>
    /// Serves both the product-specific ISkladsRepository members and the generic Sklad CRUD
    /// members. Between calls an instance keeps only its configuration, the decrypted credentials
    /// and the two cached skladsetting values.
    /// </summary>
    public class SkladRepository : ISkladsRepository, IGenericRepository<Sklad>
    {
        #region private data member

        /// <summary>
        /// Source of the "UseTable" table name, of the "DefalutConnection" format string (its first
        /// two placeholders receive username and password) and of the encrypted "userid" and
        /// "password" values.
        /// </summary>
        private readonly IConfiguration configuration;
        /// <summary>
        /// Its WebRootPath is the base of the Images folder that product pictures, category images
        /// and LOGO.png are read from and written to.
        /// </summary>
        private readonly IHostingEnvironment hostingEnvironment;
        /// <summary>
        /// Decrypted once in the constructor and formatted into every connection string this class
        /// opens, so changing a credential needs a new instance.
        /// </summary>
        private readonly string username;
        private readonly string password;
        /// <summary>
        /// Cache behind MyStateID. While it is empty the getter queries skladsetting again, so a
        /// failed load is retried on the next access.
        /// </summary>
        private string _myState = string.Empty;
        /// <summary>
        /// Cache behind MyCustomerID, with the same rule: empty means the value is not loaded yet
        /// or the last load failed.
        /// </summary>
        private string _MycustomerID = string.Empty;

        #endregion private data member

        #region public methods

        /// <summary>
        /// Each "~" in the configured values is turned back into "=" before decryption, so the
        /// stored text must use that substitution. A missing "userid" or "password" key makes
        /// Replace throw, and the repository cannot be created.
        /// </summary>
        public SkladRepository(IConfiguration configuration, IHostingEnvironment hostingEnvironment)
        {
            this.configuration = configuration;
            this.hostingEnvironment = hostingEnvironment;
            var IV = new byte[24];
            var userSalt = new byte[8];
            var passwordSalt = new byte[8];
            username = Encryption.Decrypt.Password(configuration["userid"].Replace("~", "="), IV, userSalt);
            password = Encryption.Decrypt.Password(configuration["password"].Replace("~", "="), IV, passwordSalt);
        }


        /// <summary>
        /// Reports whether a row with this barcode exists by reading its barcode column. A null or
        /// empty result means no match.
        /// </summary>
        private async Task<bool> isExist(string barcode)
        {
            string sql = "select barcode from " + configuration["UseTable"] + " where barcode=@Barcode;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                try
                {
                    // ExecuteScalarAsync yields null when no row matches, and IsNullOrEmpty turns
                    // that into false.
                    return !string.IsNullOrEmpty(await connection.ExecuteScalarAsync<string>(sql, new { Barcode = barcode }));
                }
                catch (Exception)
                {
                    // Any query error is treated as no match, so Add goes on to the insert and a
                    // real database problem shows up there instead.
                    return false;
                }
            }
        }

        /// <summary>
        /// interface add row
        /// </summary>
        /// <param name="Sklad"></param>
        /// <returns>affected row</returns>
        public async Task<int> Add(Sklad entity)
        {
            // Barcodes must be unique. A duplicate is rejected with an exception before anything
            // is written or any picture file is saved.
            if (await isExist(entity.Barcode))
            {
                throw new Exception(entity.Barcode + " is already exist!");
            }
            // A new product starts with its stock (Surplus) equal to the quantity given: Mnozstvo
            // 12 gives Surplus 12.
            entity.Surplus = entity.Mnozstvo;
            // A DPHType of 0 is treated as unset and stored as 1. Any other value is kept.
            entity.DPHType = entity.DPHType == 0 ? (byte)1 : entity.DPHType;
            StringBuilder sb = new StringBuilder();
            StringBuilder insertSB = new StringBuilder();

            // build sql
            foreach (PropertyInfo prop in entity.GetType().GetProperties())
            {
                // Every public property of the entity's runtime type becomes both a column name
                // and a parameter, so each Sklad property must have a matching column in the table
                // or the insert fails.
                sb.Append(prop.Name).Append(",");
                insertSB.Append("@").Append(prop.Name).Append(",");
            }
            //remove last char
            sb.Remove(sb.Length - 1, 1);
            // Drops the trailing comma from both lists, so "Nazov,Cena," becomes "Nazov,Cena".
            insertSB.Remove(insertSB.Length - 1, 1);

            // Runs after the SQL text is built but before execution, so the Picture parameter
            // carries the saved file name rather than the base64 data. A value that is not base64
            // is kept as sent, and a failed save stores an empty string.
            entity.Picture = SavePicture(entity.Picture);

            // Produces text such as "insert into T (Nazov,Cena,...) values (@Nazov,@Cena,...);",
            // where T comes from "UseTable".
            var sql = string.Format("insert into {0} ({1}) values ({2});", configuration["UseTable"], sb, insertSB);
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                // Dapper binds each @Name parameter to the entity property with the same name.
                var affectedRow = await connection.ExecuteAsync(sql, entity);
                if (affectedRow > 0)
                {
                    // Only a positive opening quantity records an install date and LastInstallQty.
                    // An error there is ignored, so the inserted row stays and the method still
                    // reports success.
                    if (entity.Mnozstvo > 0)
                    {
                        try
                        {
                            await connection.ExecuteAsync("Update " + configuration["UseTable"] + " set InstallDate=@InstallDate,LastInstallQty=@LastInstallQty where Barcode=@Barcode", new { InstallDate = DateTime.Now, LastInstallQty = entity.Mnozstvo, entity.Barcode });
                        }
                        catch (Exception) { }
                    }
                    //if update success  then save to history
                    await SaveToHistory(entity, connection, 0);
                }
                // Returns the insert's affected row count. The history row is written only when
                // that count is positive, and a failure in history logging never reaches the
                // caller.
                return affectedRow;
            }
        }

        /// <summary>
        /// save picture to file
        /// </summary>
        /// <param name="Picture"></param>
        /// <returns></returns>
        private string SavePicture(string Picture)
        {
            // Null, empty or whitespace input yields an empty string, which callers store as no
            // picture.
            if (!string.IsNullOrWhiteSpace(Picture))
            {
                try
                {
                    // Input that is not base64, such as an already saved name like "x.jpg", throws
                    // FormatException here and is returned unchanged by the first catch.
                    var image_data = Convert.FromBase64String(Picture);

                    // decode the bitmap
                    using var bitmap = SKBitmap.Decode(image_data);
                    // A fresh GUID name is made on each call, so saving the same image twice
                    // creates two files. The ".jpg" suffix is what ReadPictureBytes later
                    // requires.
                    var imageName = Guid.NewGuid().ToString("D") + ".jpg";

                    // 4. Encode the bitmap to a bitmap
                    using (var data = new MemoryStream())
                    using (var managedStream = new SKManagedWStream(data))
                    {
                        // Re-encodes whatever format was decoded as JPEG at quality 100. If the
                        // bytes are not an image, Decode returns null and this call throws, which
                        // the general catch turns into an empty string.
                        bitmap.Encode(managedStream, SKEncodedImageFormat.Jpeg, 100);

                        // 5. Save the bitmap using normal .NET code
                        var bytes = data.ToArray();
                        // The Images folder must already exist under WebRootPath. A write failure
                        // is printed and produces an empty string instead of a file name.
                        System.IO.File.WriteAllBytes(Path.Combine(this.hostingEnvironment.WebRootPath, "Images", imageName), bytes);

                        return imageName;
                    }
                }
                catch (FormatException)
                {
                    return Picture;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return string.Empty;
                }
            }
            return string.Empty;

        }

        /// <summary>
        /// read picture byte array
        /// </summary>
        /// <param name="Picture"></param>
        /// <returns></returns>
        private string ReadPicture(string Picture)
        {

            // ReadPictureBytes gives null when the value is not a ".jpg" name or the file is
            // missing. The input is then returned as is, so callers receive either base64 data or
            // the original stored text.
            var fileBytes = ReadPictureBytes(Picture);
            if (fileBytes == null)
            {
                return Picture;
            }
            else
            {
                return Convert.ToBase64String(fileBytes);
            }
        }

        /// <summary>
        /// The suffix test is case-sensitive, so a name ending in ".JPG" is never read. Null input
        /// is handled by the ?. operator and returns null.
        /// </summary>
        private byte[] ReadPictureBytes(string Picture)
        {
            if (Picture?.EndsWith(".jpg") == true)
            {
                var picPath = Path.Combine(this.hostingEnvironment.WebRootPath, "Images", Picture);
                if (File.Exists(picPath))
                {
                    return File.ReadAllBytes(picPath);
                }
            }
            return null;
        }

        /// <summary>
        /// interface delete row
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>affected row</returns>
        public async Task<int> Delete(string barcode)
        {
            // Removes the row and returns the number deleted, which is 0 when the barcode is
            // unknown. The picture file the row names is left in Images.
            var sql = "delete from " + configuration["UseTable"] + " where barcode=@Barcode;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                return await connection.ExecuteAsync(sql, new { Barcode = barcode });
            }
        }

        /// <summary>
        /// interface get row by primary key
        /// </summary>
        /// <param name="id"></param>
        /// <returns>entity</returns>
        public async Task<Sklad> Get(string barcode)
        {
            // Loads the single product for a barcode, throws when none exists, and converts its
            // stored picture name to base64.
            var sql = "select * from " + configuration["UseTable"] + " where barcode=@Barcode;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                try
                {
                    var rtn = await connection.QueryAsync<Sklad>(sql, new { Barcode = barcode });
                    // An unknown barcode raises an exception with the barcode in its message
                    // rather than returning null.
                    if (rtn.Count() == 0)
                    {
                        throw new Exception(barcode + " is not found!");
                    }
                    var sklad = rtn.FirstOrDefault();
                    // Only a stored name ending in ".jpg" whose file exists is replaced with
                    // base64. A null picture becomes an empty string first.
                    sklad.Picture = ReadPicture(sklad?.Picture ?? string.Empty);
                    return sklad;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// interface get all
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<Sklad>> GetAll()
        {
            // Unlike Get, the rows keep Picture as the stored file name, with no file reads.
            var sql = "select * from " + configuration["UseTable"] + ";";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                return await connection.QueryAsync<Sklad>(sql);
            }
        }


        /// <summary>
        /// interface  update row
        /// </summary>
        /// <param name="Sklad"></param>
        /// <returns>affected row</returns>
        public async Task<int> Update(Models.Entities.Sklad entity)
        {
            // Keeps the caller's quantity before the positive case below turns entity.Mnozstvo
            // into a running total. This saved amount is what goes into LastInstallQty.
            float NewArrival = entity.Mnozstvo; //2022-07-18 store this new install qty for save to history

            //don't update surplus
            var sql = "Update " + configuration["UseTable"] + " set nazov=@nazov, kod=@Kod,cena=@Cena,povcena=@Povcena,mnozstvo=@Mnozstvo,cena2=@Cena2,VIPnoDiscount=@VIPnoDiscount,ExpiryDate=@ExpiryDate,DPHtype=@dphtype,WarningAt=@WarningAt,MoreSurplus=@MoreSurplus,Element=@Element,Shelves=@Shelves where barcode=@Barcode;";
            // Surplus is not in the SET list, so editing a product never changes its stock. The
            // quantity read, the main update and the install-field update all run in one
            // transaction.
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // A positive Mnozstvo is an incoming amount added to the stored one: stored 10
                    // and sent 5 writes 15. Zero or a negative value is written unchanged, so
                    // sending 0 sets the column to 0.
                    if (entity.Mnozstvo > 0)
                    {
                        //if the new Mnozstvo not Zero, then update LastInstallQty InstallDate fields
                        //get old mnozstvo
                        var oldMnozstvo = connection.Query<float>("Select mnozstvo from [" + configuration["UseTable"] + "] where barcode=@Barcode ", new { entity.Barcode }, transaction).FirstOrDefault();
                        entity.Mnozstvo += oldMnozstvo;
                    }
                    // Derived on every update, overriding the caller's value: true only when
                    // PovCena is greater than Cena, for example PovCena 3.00 and Cena 2.50.
                    entity.VIPnoDiscount = entity.PovCena > entity.Cena;
                    // The affected count decides whether the install fields are updated and is
                    // what the method returns. A count of 0 means the barcode was not found.
                    var affectedRow = await connection.ExecuteAsync(sql, entity, transaction);
                    // A shelf amount of exactly 0 is stored as NULL, which keeps the product out
                    // of GetShelvesRefillList.
                    if (entity.Shelves == 0f)
                    {
                          await connection.ExecuteAsync("Update " + configuration["UseTable"] + " set Shelves=NULL where barcode=@Barcode;",new { entity.Barcode },transaction);
                    }
                    if (affectedRow > 0)
                    {
                        // Uses the saved caller amount, not the running total: stored 10 plus sent
                        // 5 records LastInstallQty 5.
                        if (NewArrival > 0)
                        {
                            try
                            {
                                //2022-07-18 store this new install qty for save to history
                                //if the new Mnozstvo not Zero, then update LastInstallQty InstallDate fields
                                sql = "Update " + configuration["UseTable"] + " set LastInstallQty=@LastInstallQty, InstallDate=@InstallDate where barcode=@Barcode;";
                                await connection.ExecuteAsync(sql, new { LastInstallQty = NewArrival, InstallDate = DateTime.Now, entity.Barcode }, transaction);
                            }
                            catch (Exception ex)
                            {
                                // An error in the install-field update is only printed, so the
                                // main update is still committed.
                                await Console.Out.WriteLineAsync(ex.Message);
                            }
                        }
                    }
                    // If an exception is thrown before this commit, the transaction stays
                    // uncommitted, and disposing it rolls back every change made in it. Update
                    // writes no history row.
                    transaction.Commit();
                    return affectedRow;
                }
            }
        }

        /// <summary>
        /// Save to History
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="connection"></param>
        /// <param name="ActionType">0:product update;1: Modify inventory data;2: Receiving goods</param>
        /// <returns></returns>
        private static async Task SaveToHistory(Sklad entity, SqlConnection connection, int ActionType = 0)
        {
            // Every error, including a missing history table, is printed and swallowed, so history
            // logging never makes the caller's operation fail.
            try
            {

                // The always-false condition returns only the column layout, which is enough to
                // see whether Supplier exists.
                var sql = "select * from [history] where 1=0";
                DataTable dt = new DataTable();
                dt.Load(await connection.ExecuteReaderAsync(sql));
                if (!dt.Columns.Contains("Supplier"))
                {
                    // Adds the Supplier column the first time it is missing, so older history
                    // tables are extended on first use.
                    await connection.ExecuteAsync("alter table [history] add Supplier nvarchar(255)");
                }
                dt.Dispose();
                //not update Mnozstvo field.
                sql = "insert into [history](Nazov,Cena,barcode,Mnozstvo,Kod,Surplus,VIPnoDiscount,DPHtype,WarningAt,dateandtime,Supplier) values( @Nazov,@Cena,@Barcode,@Mnozstvo,@Kod,@Surplus,@VIPnoDiscount,@DPHtype,@WarningAt,@dateandtime,@Supplier)";
                // The history WarningAt column receives ActionType, not the product's WarningAt.
                // Mnozstvo holds whatever the caller put there: the opening quantity from Add, or
                // a quantity change from UpdateSurplus and NewArrival.
                await connection.ExecuteAsync(sql, new { entity.Nazov, entity.Cena, entity.Barcode, entity.Mnozstvo, entity.Kod, entity.Surplus, entity.VIPnoDiscount, entity.DPHType, WarningAt = ActionType, dateandtime = DateTime.Now, entity.Supplier });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// interface update row
        /// </summary>
        /// <param name="Sklad"></param>
        /// <returns>affected row</returns>
        public async Task<int> UpdateSurplus(string barcode, float surplus)
        {
            try
            {
                // Get throws for an unknown barcode, so no update happens. It also captures the
                // old Surplus needed below.
                var entity = await Get(barcode);
                var sql = "Update " + configuration["UseTable"] + " set surplus=@Surplus where barcode=@Barcode;";
                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();
                    var affectedRow = await connection.ExecuteAsync(sql, new { Surplus = surplus, Barcode = barcode });
                    if (affectedRow > 0)
                    {
                        // entity.Surplus still holds the value read before the update, so Mnozstvo
                        // becomes the change. Setting 12 over 20 logs -8 under action type 1, with
                        // the old Surplus 20 in the row.
                        entity.Mnozstvo = surplus - entity.Surplus;//Mnozstvo store this Qty change different
                        await SaveToHistory(entity, connection, 1);
                    }
                    return affectedRow;
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Sets only the dozen and box columns for a barcode and returns the rows affected, which
        /// is 0 when the barcode is unknown.
        /// </summary>
        public async Task<int> UpdateWareHouseOptions(SkladWareHouseOptions sklad)
        {
            try
            {
                var sql = "Update " + configuration["UseTable"] + " set dozen=@Dozen, box=@Box where barcode=@Barcode;";
                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();
                    return await connection.ExecuteAsync(sql, new { sklad.Dozen, sklad.Box, sklad.Barcode });
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Subtracts a quantity from the stock: surplus 5 minus 2 stores 3. The read and the write
        /// share one transaction. An unknown barcode reads as 0 and updates nothing, yet "OK" is
        /// still returned. Errors come back as message text instead of exceptions, and no history
        /// row is written.
        /// </summary>
        public async Task<string> MinusSurplus(string barcode, float quantity)
        {
            string sql = "select surplus from " + configuration["UseTable"] + " where barcode=@Barcode; ";
            try
            {
                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        float Surplus = connection.Query<float>(sql, new { Barcode = barcode }, transaction).FirstOrDefault();
                        Surplus -= quantity;
                        sql = "Update " + configuration["UseTable"] + " set surplus=@Surplus where barcode=@Barcode;";
                        await connection.ExecuteAsync(sql, new { Surplus = Surplus, Barcode = barcode }, transaction);
                        transaction.Commit();
                        return "OK";
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 开仓验货商品
        /// </summary>
        /// <param name="newArrivals"></param>
        /// <returns></returns>
        public async Task<string> NewArrival(Models.Entities.NewArrivals newArrivals)
        {
            //save to history and update surplus
            if (newArrivals.Quantity != 0)
            {
                // A zero quantity skips this block, so a call carrying only an expiry date changes
                // no stock.
                string sql = "select Surplus,Mnozstvo from " + configuration["UseTable"] + " where barcode=@Barcode; "; //set to null if there is no entry
                try
                {
                    using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                    {
                        connection.Open();
                        using (var transaction = connection.BeginTransaction())
                        {
                            // An unknown barcode leaves row null, so reading row.Surplus throws,
                            // and the catch turns that into the returned message.
                            dynamic row = connection.Query<dynamic>(sql, new { newArrivals.Barcode }, transaction).FirstOrDefault();
                            // The quantity is always added to Surplus, so a negative amount lowers
                            // stock: surplus 4 with quantity 6 gives 10, and with -2 gives 2.
                            dynamic Surplus = newArrivals.Quantity + row.Surplus;
                            float Mnozstvo = (float)row.Mnozstvo;
                            // Mnozstvo only grows: stored 10 with quantity 6 gives 16, while -2
                            // leaves it at 10.
                            if (newArrivals.Quantity > 0)
                            {
                                Mnozstvo += newArrivals.Quantity;
                            }
                            sql = "Update " + configuration["UseTable"] + " set surplus=@Surplus,Mnozstvo=@Mnozstvo,InstallDate=@InstallDate,LastInstallQty=@LastInstallQty where barcode=@Barcode;";
                            // LastInstallQty is set to the signed quantity and InstallDate to now,
                            // even for a negative amount.
                            int affectedRow = await connection.ExecuteAsync(sql, new { Surplus, Mnozstvo, InstallDate = DateTime.Now, LastInstallQty = newArrivals.Quantity, newArrivals.Barcode }, transaction);
                            // Committed before the history step, so the stock change stays even if
                            // logging fails.
                            transaction.Commit();
                            if (affectedRow > 0)
                            {
                                // Re-reads the committed row, with its picture as base64, and
                                // replaces Mnozstvo with the signed quantity so the history row
                                // records the change under action type 1.
                                var entity = await Get(newArrivals.Barcode);
                                entity.Mnozstvo = newArrivals.Quantity;
                                await SaveToHistory(entity, connection, 1);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error returns its message at once, so the expiry date is not saved in
                    // that case.
                    return ex.Message;
                }
            }
            //save expiredate to table
            if (newArrivals.ExpiryDate != default && newArrivals.ExpiryDate != System.DateTime.Today.AddYears(1))
            {
                // Reached only when ExpiryDate is neither default(DateTime) nor exactly today plus
                // one year; either of those leaves the stored dates alone. Only the date part is
                // kept, in yyyy-MM-dd form.
                var expirydateString = newArrivals.ExpiryDate.ToString("yyyy-MM-dd"); //convert to string yyyy-mm-dd
                string sql = "select expirydate from " + configuration["UseTable"] + " where barcode=@Barcode; "; //set to null if there is no entry
                try
                {
                    using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                    {
                        connection.Open();
                        using (var transaction = connection.BeginTransaction())
                        {
                            // expirydate holds several dates joined with "|". A null value means
                            // the column is NULL or the barcode has no row.
                            var expirydate_old = connection.Query<String>(sql, new { newArrivals.Barcode }, transaction).FirstOrDefault();
                            // if not exists expirydate field string empty 
                            if (expirydate_old == null)
                            {
                                // A NULL field gets just the new date. For an unknown barcode the
                                // update touches nothing and "OK" is still returned.
                                expirydate_old = expirydateString; //new date 2022-02-06
                                sql = "Update " + configuration["UseTable"] + " set expirydate=@expirydate where barcode=@Barcode;";
                                await connection.ExecuteAsync(sql, new { expirydate = expirydate_old, newArrivals.Barcode }, transaction);
                                transaction.Commit();
                                return "OK";
                            }

                            //if value not contains expirydateString the tow date not the same then add and save to expirydate field.

                            if (!expirydate_old.Contains(expirydateString))
                            {
                                //merge tow date not update history expirydtae 
                                expirydate_old = expirydate_old + "|" + expirydateString;
                                //删除无效日期
                                if (expirydate_old.Length > 255)
                                {
                                    // Keeps the field within 255 characters by blanking the oldest
                                    // entries from the left. The loop measures a join that still
                                    // has separators for the blanked entries, so the final join,
                                    // which starts at index, is never longer. For example, 24
                                    // ten-character dates join to 263 characters, one blank brings
                                    // the measure to 253, and the 23 dates kept take 252.
                                    var arr = expirydate_old.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    int index = 0;
                                    while (String.Join("|", arr).Length > 255)
                                    {
                                        arr[index] = string.Empty;
                                        index++;
                                    }
                                    expirydate_old = String.Join("|", arr, index, arr.Length - index);
                                }
                                // Reached only when the new date was not already present, which is
                                // found by a substring test on the whole field, so "A" becomes
                                // "A|B". Otherwise the transaction holds nothing but the read and
                                // the method returns "OK" below.
                                sql = "Update " + configuration["UseTable"] + " set expirydate=@expirydate where barcode=@Barcode;";
                                await connection.ExecuteAsync(sql, new { expirydate = expirydate_old, newArrivals.Barcode }, transaction);
                                transaction.Commit();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
            return "OK";
        }

        /// <summary>
        /// save expiry date to table
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="expiredDate"></param>
        /// <returns></returns>
        public async Task<string> UpdateExpiredDate(string barcode, string expiredDate)
        {
            //save expiredate to table
            try
            {
                // Replaces the whole expirydate field with the caller's "|"-joined string, unlike
                // NewArrival, which merges. A null string throws on Length, and the message is
                // returned instead of "OK".
                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {

                        //删除无效日期
                        if (expiredDate.Length > 255)
                        {
                            // Same trimming as in NewArrival: the oldest entries on the left are
                            // dropped until the stored text fits in 255 characters.
                            var arr = expiredDate.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            int index = 0;
                            while (String.Join("|", arr).Length > 255)
                            {
                                arr[index] = string.Empty;
                                index++;
                            }
                            expiredDate = String.Join("|", arr, index, arr.Length - index);
                        }
                        var sql = "Update " + configuration["UseTable"] + " set expirydate=@expirydate where barcode=@Barcode;";
                        await connection.ExecuteAsync(sql, new { expirydate = expiredDate, barcode }, transaction);
                        transaction.Commit();
                    }
                }
                return "OK";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// return all entries with surplus>0 and expiry date value is not null or empty
        /// </summary>
        /// <returns>List</returns>
        public async Task<List<Sklad>> GetExpiredDateList(int days)
        {
            try
            {
                //项目	库存量	条码号	货号	品名	零售价1 公斤PLU
                //提前3天得到即将过期	将过期的商品
                List<Sklad> sklads = new List<Sklad>();

                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {

                    connection.Open();
                    // Only products with positive stock and a non-empty expirydate are examined.
                    // Dates are compared in code because the field can hold several.
                    using (SqlCommand cmd = new SqlCommand("select nazov,cena,barcode,kod,surplus,expirydate from " + configuration["UseTable"] + " where surplus>0 and expirydate IS NOT NULL and expirydate<>''; ", connection))
                    {
                        SqlDataReader reader = await cmd.ExecuteReaderAsync();

                        if (reader.HasRows) // if there are rows
                        {
                            // Any date on or before today plus days qualifies, including dates
                            // already past. With days 3, everything up to three days from today is
                            // covered.
                            DateTime DateBorder = System.DateTime.Today.AddDays(days); //before this date
                            while (reader.Read()) //get data
                            {
                                //多个过期日期分离
                                string ExpiryDate_String = reader["expirydate"].ToString();
                                // Each "|"-separated entry is checked on its own.
                                var expirydate_list = ExpiryDate_String.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                foreach (string expirydate_string in expirydate_list)
                                {
                                    try
                                    {
                                        // Entries not exactly in yyyy-MM-dd form throw and are
                                        // skipped by the empty catch, so one bad entry does not
                                        // hide the others.
                                        if (DateTime.ParseExact(expirydate_string, "yyyy-MM-dd", CultureInfo.InvariantCulture) <= DateBorder)
                                        {
                                            // ExpiryDate receives the whole joined field, not the
                                            // matching entry. A NULL cena becomes 0.
                                            sklads.Add(
                                            new Sklad
                                            {
                                                Nazov = reader["nazov"].ToString(),
                                                Barcode = reader["barcode"].ToString(),
                                                Cena = Convert.ToDecimal(reader["cena"] == DBNull.Value ? 0 : reader["cena"]),
                                                Kod = reader["kod"].ToString(),
                                                Surplus = Convert.ToSingle(reader["surplus"]),
                                                ExpiryDate = ExpiryDate_String,
                                            });
                                            // Stops at the first qualifying date, so each product
                                            // appears at most once.
                                            break;
                                        }
                                    }
                                    catch (Exception) { }
                                }
                            }
                        }
                        return sklads;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Any error yields null rather than an empty list, so callers must tell the two
                // apart.
                return null;
            }
        }

        /// <summary>
        /// Lists products to warn about. With includeNegtive it returns only those whose surplus is
        /// below zero; otherwise it returns those at or under their WarningAt level. Either way
        /// rows are ordered by Supplier then Nazov, and any failure gives null.
        /// </summary>
        public async Task<List<WarningReport>> WarningStock(bool includeNegtive = false)
        {
            //surplus<Warningat
            try
            {
                List<WarningReport> sklads = new List<WarningReport>();

                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();
                    #region current alert
                    // The negative-stock mode returns only negative rows; products that are merely
                    // at their warning level are not added.
                    if (includeNegtive)
                    {
                        string sqlNeg = "select Nazov,Cena,Barcode,Mnozstvo,Kod,Surplus,PurchasePrice,Picture,Cena2,WarningAt,MoreSurplus,Supplier,Shelves from " + configuration["UseTable"] + " where surplus<0 order by Supplier,Nazov;";
                        using (var cmdNeg = new SqlCommand(sqlNeg, connection))
                        {
                            SqlDataReader readerNeg = await cmdNeg.ExecuteReaderAsync();
                            if (readerNeg.HasRows) // if there are rows
                            {
                                while (readerNeg.Read()) //get data
                                {
                                    try
                                    {
                                        // A row that cannot be mapped is logged and skipped here.
                                        // In the default mode below, one bad row makes the whole
                                        // call return null.
                                        var warningReport = GetObjectFromReader(readerNeg);
                                        sklads.Add(warningReport);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message);
                                        Console.WriteLine(ex.StackTrace);
                                        continue;
                                    }
                                }
                            }
                            readerNeg.Close();
                        }
                        return sklads;
                    }
                    #endregion current alert
                    // WarningAt 0 or NULL means no warning. Otherwise a row qualifies when surplus
                    // is at or below WarningAt: WarningAt 5 includes surplus 5 and excludes 6.
                    string sqlString = "select Nazov,Cena,Barcode,Mnozstvo,Kod,Surplus,PurchasePrice,Picture,Cena2,WarningAt,MoreSurplus,Supplier,Shelves from " + configuration["UseTable"] + " where WarningAt>0 and WarningAt>=surplus order by Supplier,Nazov;"; // find entries
                    using (var cmd = new SqlCommand(sqlString, connection))
                    {
                        SqlDataReader reader = await cmd.ExecuteReaderAsync();

                        if (reader.HasRows) // if there are rows
                        {
                            while (reader.Read()) //get data
                            {
                                WarningReport sklad = GetObjectFromReader(reader);
                                sklads.Add(sklad);
                            }
                        }
                        reader.Close();
                        return sklads;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// bestsellers 
        /// </summary>
        /// <returns></returns>
        public async Task<List<WarningReport>> BestSellers()
        {
            try
            {
                // InvariantCulture keeps "/" as the separator in the literal, which the current
                // culture could replace. The range runs from midnight two months before today to
                // the last millisecond of today.
                string InstallDateRange = string.Format(CultureInfo.InvariantCulture, "InstallDate between '{0:yyyy/MM/dd}' and '{1:yyyy/MM/dd} 23:59:59.999'", System.DateTime.Today.AddMonths(-2), System.DateTime.Today);
                List<WarningReport> res = new List<WarningReport>();
                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();
                    #region current alert
                    // Candidates are products restocked within that range. The selling-speed test
                    // is applied row by row below.
                    string query = "select Nazov,Cena,Barcode,Mnozstvo,Kod,Surplus,PurchasePrice,Picture,Cena2,WarningAt,MoreSurplus,Supplier,Shelves,LastInstallQty from " + configuration["UseTable"] + " where " + InstallDateRange + " order by Supplier,Nazov;";
                    using (var cmd = new SqlCommand(query, connection))
                    {
                        SqlDataReader reader = await cmd.ExecuteReaderAsync();
                        if (reader.HasRows) // if there are rows
                        {
                            while (reader.Read()) //get data
                            {
                                // A NULL LastInstallQty or Surplus counts as 0.
                                float LastInstallQty = Convert.ToSingle(reader["LastInstallQty"] == DBNull.Value ? 0 : reader["LastInstallQty"]);
                                float CurrentSurplus = Convert.ToSingle(reader["Surplus"] == DBNull.Value ? 0 : reader["Surplus"]);
                                // Keeps products with less than half of the last delivered amount
                                // left. LastInstallQty 20 with surplus 9 gives 0.45 and is kept,
                                // while surplus 10 gives 0.5 and is not. A zero LastInstallQty is
                                // skipped, and a negative one with positive stock gives a negative
                                // ratio, which is kept.
                                if (LastInstallQty != 0 && (CurrentSurplus / LastInstallQty) < 0.5)
                                {
                                    WarningReport sklad = GetObjectFromReader(reader);
                                    res.Add(sklad);
                                }
                            }
                        }
                        reader.Close();
                        return res;
                    }
                    #endregion current alert
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Maps the current reader row to a WarningReport. It needs the columns Shelves, Surplus,
        /// nazov, barcode, cena, kod, cena2, Mnozstvo, MoreSurplus, PurchasePrice, Supplier,
        /// WarningAt and Picture, which each query here selects; a missing one throws. NULL numbers
        /// become 0, and NULL text becomes an empty string because DBNull prints as empty.
        /// </summary>
        private WarningReport GetObjectFromReader(SqlDataReader reader)
        {
            float Shelves = Convert.ToSingle(reader["Shelves"] == DBNull.Value ? 0 : reader["Shelves"]);
            float surplus = Convert.ToSingle(reader["Surplus"] == DBNull.Value ? 0 : reader["Surplus"]);
            WarningReport sklad = new WarningReport
            {
                Nazov = reader["nazov"].ToString(),
                Barcode = reader["barcode"].ToString(),
                Cena = Convert.ToDecimal(reader["cena"] == DBNull.Value ? 0 : reader["cena"]),
                Kod = reader["kod"].ToString(),
                Surplus = surplus,
                Shelves = Shelves,
                Cena2 = Convert.ToDecimal(reader["cena2"] == DBNull.Value ? 0 : reader["cena2"]),
                Mnozstvo = Convert.ToSingle(reader["Mnozstvo"] == DBNull.Value ? 0 : reader["Mnozstvo"]),
                MoreSurplus = reader["MoreSurplus"].ToString(),
                PurchasePrice = Convert.ToDecimal(reader["PurchasePrice"] == DBNull.Value ? 0 : reader["PurchasePrice"]),
                Supplier = reader["Supplier"].ToString(),
                WarningAt = Convert.ToInt32(reader["WarningAt"] == DBNull.Value ? 0 : reader["WarningAt"]),
                Picture = ReadPicture(reader["Picture"].ToString()) //读开文件，转为base64字符串格式，赋值到 Picture成员里。
            };
            return sklad;
        }

        /// <summary>
        /// query avaiable code for autocomplete 
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<List<AvailableCode>> GetAvailableCodes(string query)
        {
            // Matches codes that start with the query. A "%" or "_" inside the query acts as a
            // LIKE wildcard, and null is sent as empty, which matches every code.
            string sql = "select kod from " + configuration["UseTable"] + " where kod like @Query + '%' order by kod;";
            try
            {
                List<AvailableCode> codes = new List<AvailableCode>();
                using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                {
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@Query", query ?? string.Empty);
                        SqlDataReader reader = await cmd.ExecuteReaderAsync();
                        int count = 0;
                        if (reader.HasRows) // if there are rows
                        {
                            while (reader.Read()) //get data
                            {
                                try
                                {
                                    // A NULL kod makes GetString throw, and that row is skipped
                                    // without being counted.
                                    codes.Add(new AvailableCode { Code = reader.GetString(0) });
                                    count++;
                                    // After 21 real codes, a "..." entry is added and reading
                                    // stops, so the list has at most 22 entries, the last one
                                    // being the marker.
                                    if (count > 20)
                                    {
                                        codes.Add(new AvailableCode { Code = "..." });
                                        break;
                                    }
                                }
                                catch (Exception) { }
                            }
                        }
                        reader.Close();
                    }
                }
                return codes;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns every product sharing the code, in no stated order, with pictures left as stored
        /// file names.
        /// </summary>
        public async Task<List<Sklad>> GetSkladByCode(string code)
        {
            var sql = "select * from " + configuration["UseTable"] + " where kod=@code;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                try
                {
                    return (await connection.QueryAsync<Sklad>(sql, new { code })).ToList();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }


        /// <summary>
        /// save allocate results
        /// </summary>
        /// <param name="records"></param>
        /// <returns></returns>
        public async Task<string> SaveAllocateResults(AllocateRecords records)
        {
            // Collects the error messages from all allocations. An empty result means every
            // allocation succeeded.
            string erromsg = string.Empty;

            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                // Each allocation gets its own transaction, so a failure rolls back only that item
                // and the loop goes on with the next. A null Allocates list throws out of the
                // method.
                foreach (Allocate allocate in records.Allocates)
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            var sql = "select surplus from " + configuration["UseTable"] + " where barcode=@Barcode; ";
                            // An unknown barcode reads as 0 and its update touches no row, so it
                            // produces no error message.
                            float Surplus = connection.Query<float>(sql, new { allocate.Barcode }, transaction).FirstOrDefault();
                            // The allocated quantity is subtracted from stock with no lower bound:
                            // surplus 3 minus 5 stores -2.
                            Surplus -= allocate.Quantity;
                            sql = "Update " + configuration["UseTable"] + " set surplus=@Surplus where barcode=@Barcode;";
                            await connection.ExecuteAsync(sql, new { Surplus, allocate.Barcode }, transaction);
                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            erromsg += ex.Message;
                            transaction.Rollback();
                            continue;
                        }
                    }
                }
            }
            return erromsg;
        }

        /// <summary>
        /// get new barcode from database
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetNewBarcode()
        {
            // Returns the barcode stored by the previous call and saves the next one for the
            // following call. The result is empty when skladsetting has no row or the day's
            // numbers have run out. Errors are not caught.
            string result = string.Empty;
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                // Reading and writing the counter in one transaction keeps the read, the computed
                // next value and the update together.
                using (var transaction = connection.BeginTransaction())
                {
                    DataTable tb = new DataTable();
                    var cmd = string.Empty;
                    cmd = "select top 1 BarKod,memostr,RunOut from skladsetting;";
                    using (SqlCommand sqlCommand = new SqlCommand(cmd, connection, transaction))
                    {
                        tb.Load(await sqlCommand.ExecuteReaderAsync());
                    }
                    // Without a settings row, nothing is computed or written and the result stays
                    // empty.
                    if (tb.Rows.Count > 0)
                    {
                        bool RunOut = false;
                        //create barcodeW 
                        var BarcodeW = (string)tb.Rows[0]["barkod"];
                        // The stored barcode is laid out as three prefix characters, yyMMdd at
                        // index 3, one block digit at index 9, a two-digit counter at indexes 10
                        // and 11, and a check digit.
                        result = BarcodeW;
                        // Compared with today's yyMMdd to decide whether the stored barcode
                        // belongs to today.
                        var oldMemo = BarcodeW.Substring(3, 6);
                        var newMemo = string.Format("{0:yyMMdd}", DateTime.Today);
                        //get对比
                        var lastCode = Convert.ToInt32(BarcodeW.Substring(9, 1)); //第十位数字

                        //如果时间相同
                        if (oldMemo == newMemo)
                        {
                            //是否已售当天商品
                            if ((bool)tb.Rows[0]["RunOut"] == true)
                            {
                                //Runout mark
                                RunOut = true;
                                // Once the day is marked as run out, no barcode is handed out
                                // until the date changes.
                                result = string.Empty;
                            }
                            //endding begin 
                            if (Convert.ToInt32(BarcodeW.Substring(10, 2)) == 99)
                            {
                                //今天已打印N个
                                if ((lastCode + 1).ToString().EndsWith((string)tb.Rows[0]["memostr"]))
                                {
                                    //已售当天商品    
                                    result = string.Empty;
                                    // At counter 99, if the next block digit would end in memostr
                                    // (the block digit kept when the day began), all blocks of the
                                    // day are used and RunOut is set. A day that starts from
                                    // memostr 7 uses digits 8, 9 and 0 through 6, which is nine
                                    // blocks of 100.
                                    tb.Rows[0]["RunOut"] = true;
                                    RunOut = true;
                                }
                                else
                                {
                                    //逢百尾数加一
                                    var hundd = (lastCode + 1).ToString();
                                    // Moves to the next block digit with counter 00: block 3 at
                                    // counter 99 becomes block 4 at 00, and 9 wraps to 0 because
                                    // only the last digit of "10" is kept.
                                    BarcodeW = BarcodeW.Substring(0, 9) + hundd.Substring(hundd.Length - 1) + "00";

                                }
                            }
                            else
                            {
                                //直接填充下一个字符
                                BarcodeW = string.Format("{0:000000000000}", Convert.ToInt64(BarcodeW.Substring(0, 12)) + 1);
                            }
                        }
                        else
                        {

                            #region 不是当天

                            //逢百重置
                            tb.Rows[0]["memostr"] = lastCode.ToString();
                            //GEN NEW
                            if ((bool)tb.Rows[0]["RunOut"] == true)
                            {
                                // A new day clears the run-out mark. memostr has just been set to
                                // the old block digit so that the day's limit can be detected.
                                tb.Rows[0]["RunOut"] = false; //revert
                                RunOut = false;
                            }
                            //逢百尾数加一
                            var hundd = (lastCode + 1).ToString();
                            // A new day's first barcode is the MyStateID and MyCustomerID prefix,
                            // today's yyMMdd, the next block digit and counter 00. The two cached
                            // values together must be three characters long to match the positions
                            // read above.
                            BarcodeW = this.MyStateID + this.MyCustomerID + newMemo + hundd.Substring(hundd.Length - 1) + "00";
                            #endregion 当天
                        }

                        //创造验证尾数 
                        BarcodeW += this.EanCheckNumber(BarcodeW).ToString();
                        //更改数据
                        tb.Rows[0]["BarKOD"] = BarcodeW;
                        //保存数据


                        cmd = "update skladsetting set BarKOD=@BarKOD,memostr=@memostr,RunOut=@RunOut;";

                        // The update has no WHERE clause, so every skladsetting row receives the
                        // same values, while the read above took only the top row.
                        using (var command = new SqlCommand(cmd, connection, transaction))
                        {
                            command.Parameters.AddWithValue("@BarKOD", BarcodeW);
                            command.Parameters.AddWithValue("@memostr", tb.Rows[0]["memostr"]);
                            // RunOut comes from the local flag, which is true only when the date
                            // is unchanged and the day is run out.
                            command.Parameters.AddWithValue("@RunOut", RunOut);
                            await command.ExecuteNonQueryAsync();
                        }
                    }
                    transaction.Commit();
                }
            }
            return result;
        }

        /// <summary>
        /// Computes the EAN-13 check digit of the first 12 characters, which must be digits or
        /// Convert throws. The 2nd, 4th, ... 12th digits are weighted 3 and the others 1. For
        /// "123456789012" the weighted sum is 3×22 + 26 = 92, and ten minus its last digit gives 8.
        /// A last digit of 0 gives 10, of which only the 0 is kept.
        /// </summary>
        private int EanCheckNumber(string barcode)
        {
            //生成验证位（添加校验数字） (由于有这位验位，生成的条码必须只有12位。如果不是12位，请在尾巴上加false)
            //条码是否为12位
            //A)	将条形码左侧第1位、第3位、第5位、第7位、第9位、第11位数字求和,乘以3；
            //B)	将条形码左侧第2位、第4位、第6位、第8位、第10位、第12位的数字求和；
            //C)	将求和结果相加后，的到数字（十位不计）再用10去减，如果获得的数是大于10的，则用这个数对10进行取余获得结果，结果即为最后一位校验位.

            int resultNumber;
            string DigitString = barcode.Substring(0, 12);
            //获取前12位的数值
            int i, TotalA = 0, TotalB = 0, Total = 0, LastBit = 0;

            //获取前12位的A和B端的数据总和
            for (i = 12; i >= 2; i -= 2) //左边第一位数字乘以3
                TotalA += Convert.ToInt32(DigitString.Substring(i - 1, 1));
            TotalA *= 3;
            for (i = 11; i >= 1; i -= 2)
                TotalB += Convert.ToInt32(DigitString.Substring(i - 1, 1));

            //加偶数位，合计与奇数数位的和相加
            Total = TotalA + TotalB;
            var strTotal = Total.ToString();

            //将求和结果相加后，的到数字（十位不计）再用10去减，如果获得的数是大于10的，则用这个数对10进行取余获得结果'check number
            LastBit = 10 - Convert.ToInt32(strTotal.Substring(strTotal.Length - 1)); //去掉十位数字，使用个位数字
            var lastBitString = LastBit.ToString();
            resultNumber = Convert.ToInt32(lastBitString.Substring(lastBitString.Length - 1));
            return resultNumber;
        }

        /// <summary>
        /// Reads StateID from skladsetting on first use, decrypts it and caches it in _myState. A
        /// NULL value or any error leaves the cache empty, so the next access tries again and an
        /// empty string is returned meanwhile.
        /// </summary>
        private string MyStateID
        {
            get
            {
                if (string.IsNullOrEmpty(_myState))
                {
                    try
                    {
                        using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                        {
                            connection.Open();
                            using (var cmd = new SqlCommand("select StateID from skladsetting;", connection))
                            {
                                var objvalue = cmd.ExecuteScalar();
                                if (objvalue != null && objvalue != DBNull.Value)
                                {
                                    var IV = new byte[24];
                                    var salt = new byte[8];
                                    var Password = new byte[9];
                                    _myState = Encryption.Decrypt.Password((string)objvalue, IV, salt, Encoding.GetEncoding(1250).GetString(Password));
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
                return _myState;
            }
        }

        /// <summary>
        /// Loads CustomerID into _MycustomerID with the same lazy, retried approach. The value is
        /// turned into text with ToString, so a non-string column type is also accepted.
        /// </summary>
        private string MyCustomerID
        {
            get
            {
                if (string.IsNullOrEmpty(_MycustomerID))
                {
                    try
                    {
                        using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
                        {
                            connection.Open();
                            using (var cmd = new SqlCommand("select CustomerID from skladsetting;", connection))
                            {
                                var objvalue = cmd.ExecuteScalar();
                                if (objvalue != null && objvalue != DBNull.Value)
                                {
                                    var IV = new byte[24];
                                    var salt = new byte[8];
                                    var Password = new byte[9];
                                    _MycustomerID = Encryption.Decrypt.Password(objvalue.ToString(), IV, salt, Encoding.GetEncoding(1250).GetString(Password));
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
                return _MycustomerID;
            }
        }

        /// <summary>
        /// 查询可选品名
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<List<AvailableNazov>> GetNazov(string Name)
        {
            // Returns distinct Nazov values that start with the given text, in Nazov order. Null
            // searches with an empty prefix and so returns all names.
            List<AvailableNazov> Result = new List<AvailableNazov>();
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                string Sql = "select distinct Nazov from " + configuration["UseTable"] + " where nazov like @Name + '%' order by Nazov";
                using (SqlCommand cmd = new SqlCommand(Sql, connection))
                {
                    cmd.Parameters.AddWithValue("@Name", Name ?? string.Empty);
                    SqlDataReader reader = await cmd.ExecuteReaderAsync();
                    if (reader.HasRows) // if there are rows
                    {
                        while (reader.Read()) //get data
                        {
                            Result.Add(new AvailableNazov { Nazov = reader[0].ToString() });
                        }
                    }
                    reader.Close();
                    return Result;
                }
            }
        }
        /// <summary>
        /// 查询可选商品种类，如水果，乳制品
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<List<AvailableElement>> GetElement(string Name)
        {
            // Runs the same prefix search over distinct Element values; null returns them all.
            List<AvailableElement> Result = new List<AvailableElement>();
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                string Sql = "select distinct Element from " + configuration["UseTable"] + " where Element like @Name + '%' order by Element";
                using (SqlCommand cmd = new SqlCommand(Sql, connection))
                {
                    cmd.Parameters.AddWithValue("@Name", Name ?? string.Empty);
                    SqlDataReader reader = await cmd.ExecuteReaderAsync();
                    if (reader.HasRows) // if there are rows
                    {
                        while (reader.Read()) //get data
                        {
                            Result.Add(new AvailableElement { Element = reader[0].ToString() });
                        }
                    }
                    reader.Close();
                    return Result;
                }
            }
        }

        /// <summary>
        /// 查询所有
        /// </summary>
        /// <returns></returns>
        public async Task<List<FoodCategory>> GetDistinctElements()
        {
            // Builds one FoodCategory per non-blank Element, each starting with color DarkRed and
            // LOGO.png, then applies colors and images from FoodCategories. LOGO.png must exist in
            // Images, or the read throws before any query runs.
            List<FoodCategory> Result = new List<FoodCategory>();
            //Images/LOGO.png
            byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.hostingEnvironment.WebRootPath, "Images", "LOGO.png"));
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                string Sql = "select distinct Element from " + configuration["UseTable"] + " order by Element";
                using (SqlCommand cmd = new SqlCommand(Sql, connection))
                {
                    SqlDataReader reader = await cmd.ExecuteReaderAsync();
                    if (reader.HasRows) // if there are rows
                    {
                        while (reader.Read()) //get data
                        {
                            if (!string.IsNullOrWhiteSpace(reader[0].ToString()))
                            {
                                // Every default category shares the same logo byte array.
                                Result.Add(new FoodCategory { Name = reader[0].ToString(), Color = "DarkRed", ImageUrl = "LOGO.png", ImageData = imageBytes });
                            }
                        }
                    }
                    // The reader is closed first because SqlClient allows only one open reader per
                    // connection unless multiple active result sets are enabled, and the
                    // FoodCategories query below reuses this connection.
                    reader.Close();
                }
                //更改为数据库的颜色和图像

                try
                {
                    // Any failure here, such as the table not existing yet, sends control to the
                    // catch, which creates the table.
                    using (SqlCommand cmd = new SqlCommand("select * from [FoodCategories]", connection))
                    {
                        SqlDataReader reader = await cmd.ExecuteReaderAsync();
                        if (reader.HasRows) // if there are rows
                        {
                            //计算图像台路径
                            string ImagesFullPath = Path.Combine(this.hostingEnvironment.WebRootPath, "Images");
                            while (reader.Read()) //get data
                            {
                                // A FoodCategories row applies to the first category whose name
                                // matches exactly, case-sensitively. Names absent from the product
                                // table are ignored.
                                foreach (var food in Result)
                                {
                                    //鉴别和保存数据
                                    if (food.Name.Equals(reader["Name"].ToString()))
                                    {
                                        //是否有自定义颜色或自定义图片
                                        food.Color = reader["Color"].ToString();
                                        food.ImageUrl = reader["ImageUrl"].ToString();
                                        // A LOGO.png entry, or an image file that no longer
                                        // exists, keeps the default logo bytes, although the
                                        // custom Color and ImageUrl are still taken.
                                        if (food.ImageUrl.Equals("LOGO.png") || !File.Exists(Path.Combine(ImagesFullPath, food.ImageUrl)))
                                        {
                                            break;
                                        }
                                        //读取文件
                                        food.ImageData = File.ReadAllBytes(Path.Combine(ImagesFullPath, food.ImageUrl));
                                        break;
                                    }
                                }
                            }
                        }
                        reader.Close();
                    }
                }
                catch (Exception ex)
                {
                    //meas table not exists create new table
                    try
                    {

                        // Creates FoodCategories and seeds one row per category with the defaults,
                        // resetting any values already applied. If creation fails, for example
                        // because the table already exists, the error is printed and the
                        // categories are returned as they stand.
                        using (SqlCommand cmd = new SqlCommand("Create table [FoodCategories] (Name Nvarchar(50), Color varchar(50),ImageUrl Nvarchar(100))", connection))
                        {
                            await cmd.ExecuteNonQueryAsync();
                            //refill data
                            foreach (var food in Result)
                            {
                                food.Color = "DarkRed";
                                food.ImageUrl = "LOGO.png";
                                food.ImageData = imageBytes;

                                // The same command is reused for each insert, so its parameters
                                // are cleared first.
                                cmd.CommandText = "insert into [FoodCategories](Name,Color,ImageUrl) values(@Name,@Color,@ImageUrl)";
                                cmd.Parameters.Clear();
                                cmd.Parameters.AddWithValue("@Name", food.Name);
                                cmd.Parameters.AddWithValue("@Color", food.Color);
                                cmd.Parameters.AddWithValue("@ImageUrl", food.ImageUrl);
                                await cmd.ExecuteNonQueryAsync();
                            }
                        }
                    }
                    catch (Exception exx) { Console.WriteLine(exx.Message); }

                    Console.WriteLine(ex.Message);
                }
            }
            return Result;
        }
        /// <summary>
        /// 更具种类查询商品 用于收银台
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public async Task<List<Sklad>> GetSkladByElement(string element)
        {
            // Returns all products in one Element. Non-blank pictures are converted to base64 when
            // they name an existing .jpg file.
            var sql = "select * from " + configuration["UseTable"] + " where Element=@Element;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                try
                {
                    var res = await connection.QueryAsync<Sklad>(sql, new { Element = element });
                    //读开文件，转为base64字符串格式，赋值到 Picture成员里。
                    foreach (var item in res)
                    {
                        if (!string.IsNullOrWhiteSpace(item.Picture))
                        {
                            item.Picture = ReadPicture(item.Picture);
                        }
                    }
                    return res.ToList();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// interface  update picture by barcode 
        /// </summary>
        /// <param name="Sklad"></param>
        /// <returns>affected row</returns>
        public async Task<int> UpdatePhoto(string barcode,string picture)
        {
            string Sql = "select Picture from "+configuration["UseTable"]+" where barcode=@Barcode";
            using (var connection =new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                // QueryFirstAsync throws when no row has the barcode, so nothing is saved for an
                // unknown product. Dapper opens the closed connection for this call.
                string picName =await connection.QueryFirstAsync<string>(Sql,new {Barcode=barcode});
                //save new
                var newPicName = SavePicture(picture);
                // If the new image could not be saved, the old picture and the row stay untouched
                // and 0 is returned. A value that is not base64 comes back unchanged from
                // SavePicture and is stored as the name.
                if (string.IsNullOrWhiteSpace(newPicName))
                {
                    return 0;
                }
                //delete old
                if (!string.IsNullOrWhiteSpace(picName))
                {
                    // The old file is removed before the row is updated, and delete errors are
                    // ignored.
                    var oldPath =System.IO.Path.Combine(this.hostingEnvironment.WebRootPath,"Images",picName);
                    try
                    {
                        System.IO.File.Delete(oldPath);
                    }
                    catch (Exception) { }
                }
                Sql = "Update "+configuration["UseTable"]+" set Picture=@Picture where barcode=@Barcode;";
                return await connection.ExecuteAsync(Sql, new {Picture=newPicName,barcode});
            }
        }

        /// <summary>
        /// 根据货架存放数量查询大于此阀值的查询记录
        /// </summary>
        /// <param name="Qty"></param>
        /// <returns></returns>
        public async Task<List<WarningReport>> GetShelvesRefillList(int Qty)
        {
            List<WarningReport> res = new List<WarningReport>();
            // Lists products whose shelf amount is set, non-zero and at most Qty. With Qty 5,
            // Shelves 3 or -1 are included, while 0, NULL and 6 are not. Rows that cannot be
            // mapped are logged and skipped.
            string Sql = "select Nazov,Cena,Barcode,Mnozstvo,Kod,Surplus,PurchasePrice,Picture,Cena2,WarningAt,MoreSurplus,Supplier,Shelves from " + configuration["UseTable"] + " where Shelves is not null and Shelves<>0 and Shelves<=@Qty order by Supplier,Nazov;";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(Sql, connection))
                {
                    cmd.Parameters.AddWithValue("@Qty", Qty);
                    SqlDataReader reader = await cmd.ExecuteReaderAsync();
                    if (reader.HasRows) // if there are rows
                    {
                        while (reader.Read()) //get data
                        {
                            try
                            {
                                var warningReport = GetObjectFromReader(reader);
                                res.Add(warningReport);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                                continue;
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 按供应商查询
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public async Task<List<WarningReport>> ReportByWarehouseName(string Name)
        {
            List<WarningReport> res = new List<WarningReport>();
            // Matches suppliers containing Name anywhere, via concat('%', @Supplier, '%'). A "%"
            // or "_" inside Name acts as a wildcard.
            string Sql = "select Nazov,Cena,Barcode,Mnozstvo,Kod,Surplus,PurchasePrice,Picture,Cena2,WarningAt,MoreSurplus,Supplier,Shelves from " + configuration["UseTable"] + " where Supplier like concat('%',@Supplier,'%') order by Supplier,Nazov;";

            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(Sql, connection))
                {
                    cmd.Parameters.AddWithValue("@Supplier", Name);
                    SqlDataReader reader = await cmd.ExecuteReaderAsync();
                    if (reader.HasRows) // if there are rows
                    {
                        while (reader.Read()) //get data
                        {
                            try
                            {
                                var warningReport = GetObjectFromReader(reader);
                                res.Add(warningReport);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                                continue;
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 更新货架数量,overwrite: 是否覆盖，如果不覆盖时新Amount要使用旧数量与新数量相加
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="newAmount"></param>
        /// <returns></returns>
        public async Task<int> UpdateOnShelf(string barcode, float newAmount, bool OverWrite)
        {
            // Sets or adds to the shelf amount in one transaction. With OverWrite the new amount
            // replaces the stored one; otherwise it is added to it.
            var sql = "select Shelves from " + configuration["UseTable"] + " where Barcode=@barcode;";
            using (var con = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                con.Open();
                using (var transaction = con.BeginTransaction())
                {
                    float oldAmount;
                    try
                    {
                        // A failed read counts as 0, as does an unknown barcode.
                        oldAmount = OverWrite == false ? con.Query<float>(sql, new { barcode }, transaction).FirstOrDefault() : 0.0f;
                    }
                    catch (Exception)
                    {
                        oldAmount = 0.0f;
                    }
                    newAmount += oldAmount;
                    int RowAffected;
                    // Only an overwrite with a negative amount clears the shelf to NULL. In adding
                    // mode a negative total is written, so stored 4 plus -6 stores -2.
                    if (newAmount<0 & OverWrite)
                    {
                         RowAffected = await con.ExecuteAsync("update "+ configuration["UseTable"]+" set Shelves=NULL where Barcode=@barcode", new { barcode }, transaction);
                    }
                    else
                    {
                         RowAffected = await con.ExecuteAsync("update " + configuration["UseTable"] + " set Shelves=@Shelves where Barcode=@barcode", new { Shelves = newAmount, barcode }, transaction);
                    }

                    transaction.Commit();
                    return RowAffected;
                }
            }
        }

        /// <summary>
        /// 通过资源ID查询图像
        /// </summary>
        /// <param name="picName"></param>
        /// <returns></returns>
        public async Task<string> GetPictureByPicName(string picName)
        {
            // Runs ReadPicture on a thread-pool thread. A name that is not an existing .jpg file
            // comes back unchanged.
            return await Task.Run(() => { return ReadPicture(picName); });
        }

        public async Task<DataTable> GetAdvancedQueryBySql(string Sql, string DatabaseName)
        {
            // Prefixes a USE statement, so "select 1" with database X runs as "use X;select 1;".
            // The SQL is otherwise run as given.
            Sql = "use " + DatabaseName + ";" + Sql + ";";
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                DataTable dt = new DataTable();

                try
                {
                    // DataTable.Load takes the first result set the batch returns. Any error
                    // yields null.
                    dt.Load(await connection.ExecuteReaderAsync(Sql));

                    return dt;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 获取商品盘存
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetValuation()
        {
            // Builds a text report with totals of cena*Surplus and of Surplus for positive and for
            // negative stock, a list of products holding 1000 or more, and per-supplier totals of
            // cena, cena2 and quantity for positive stock.
            StringBuilder res = new StringBuilder();
            using (var connection = new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), username, password)))
            {
                connection.Open();
                using (var cmd = new SqlCommand("Select sum(cena*Surplus) from " + configuration["UseTable"] + " where surplus>0", connection))
                {
                    var objvalue = await cmd.ExecuteScalarAsync();
                    // SUM gives NULL when no row matches, and converting DBNull throws, so that
                    // total line is left out of the report.
                    try { res.Append("正库存总金额:").AppendFormat("{0:N2}", Convert.ToDecimal(objvalue)).AppendLine(); }
                    catch (Exception) { }
                    try
                    {
                        cmd.CommandText = "select sum(Surplus) from " + configuration["UseTable"] + " where surplus>0";
                        objvalue = await cmd.ExecuteScalarAsync();
                        res.Append("正库存总数量:").AppendFormat("{0:N2}", Convert.ToDecimal(objvalue)).AppendLine();
                    }
                    catch (Exception) { }

                    try
                    {
                        cmd.CommandText = "select sum(Surplus) from " + configuration["UseTable"] + " where surplus<0";
                        objvalue = await cmd.ExecuteScalarAsync();
                        res.Append("负库存总数量:").AppendFormat("{0:N2}", Convert.ToDecimal(objvalue)).AppendLine();
                        // Shares the try with the negative quantity above, so a failure there also
                        // skips the negative amount line.
                        cmd.CommandText = "select sum(cena*Surplus) from " + configuration["UseTable"] + " where surplus<0";
                        objvalue = await cmd.ExecuteScalarAsync();
                        res.Append("负库存总金额:").AppendFormat("{0:N2}", Convert.ToDecimal(objvalue)).AppendLine();
                    }
                    catch (Exception) { }

                    cmd.CommandText = "select nazov,cena,barcode,kod,surplus from " + configuration["UseTable"] + " where surplus>=1000 order by surplus desc;";
                    SqlDataReader reader = await cmd.ExecuteReaderAsync();
                    if (reader.HasRows) // 如果有数据行
                    {
                        res.AppendLine("大库存的商品清单：");
                        while (reader.Read()) //get data
                        {
                            // Columns are padded and left-aligned, so {0,-10:N1} is ten characters
                            // wide. A NULL kod or nazov prints as empty text.
                            res.Append(string.Format("库存量:{0,-10:N1} 零售价:{1,-8:N2} 条码号:{2,-13} 货号:{3,-20} 品名：{4}",
                                                      reader["surplus"], reader["cena"], reader["barcode"], reader["kod"] ?? string.Empty, reader["nazov"] ?? string.Empty))
                            .AppendLine();
                        }
                    }
                    // Closed before the supplier queries because the same connection then runs new
                    // commands.
                    reader.Close();
                    //addon 分类统计
                    try
                    {
                        cmd.CommandText = "select DISTINCT Supplier from " + configuration["UseTable"] + ";";
                        DataTable Suppliers = new DataTable();
                        // Suppliers are loaded completely into a DataTable so the same command can
                        // run scalar queries while looping over them.
                        Suppliers.Load(await cmd.ExecuteReaderAsync());
                        if (Suppliers.Rows.Count > 0)
                        {
                            // PadLeft(15, '=') on "=" yields a separator of 15 "=" characters.
                            res.Append("=".PadLeft(15, '=')).AppendLine();
                            for (int ri = 0; ri < Suppliers.Rows.Count; ri++)
                            {
                                try
                                {
                                    string SupplierName = Suppliers.Rows[ri][0].ToString();
                                    if (string.IsNullOrWhiteSpace(SupplierName))
                                        continue;
                                    // Parameters are cleared for each supplier before the new
                                    // value is added. A blank supplier name is skipped, and an
                                    // error in one supplier is written into the report instead of
                                    // stopping it.
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@Supplier", SupplierName);
                                    cmd.CommandText = "select sum(cena*Surplus) from " + configuration["UseTable"] + " where surplus>0 and Supplier=@Supplier";
                                    res.Append("\"").Append(SupplierName).Append("\":");
                                    objvalue = await cmd.ExecuteScalarAsync();
                                    res.Append("销售价:").Append(Convert.ToDecimal(objvalue).ToString("N2")).Append(",");
                                    //单价2
                                    cmd.CommandText = "select sum(cena2*Surplus) from " + configuration["UseTable"] + " where surplus>0 and Supplier=@Supplier";
                                    objvalue = await cmd.ExecuteScalarAsync();
                                    res.Append("单价2:").Append(Convert.ToDecimal(objvalue).ToString("N2")).Append(",");

                                    cmd.CommandText = "select sum(Surplus) from " + configuration["UseTable"] + " where surplus>0 and Supplier=@Supplier";
                                    objvalue = await cmd.ExecuteScalarAsync();
                                    res.Append("总件数:").Append(Convert.ToDecimal(objvalue).ToString("N0")).AppendLine();
                                }
                                catch (Exception ex3) { res.AppendLine(ex3.Message); }
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
            return res.ToString();
        }
        #endregion
    }
}
