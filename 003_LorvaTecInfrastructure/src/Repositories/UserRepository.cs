/*
 * Stores and checks users in the Users table through Dapper, with the database account's name and
 * password read from configuration once in the constructor. Every method opens its own connection
 * from Connection and disposes it on return. Login and the write methods catch any exception and
 * return its message, giving "OK" on success and a text when no row matched. The two readers let
 * exceptions through and map rows with ToUser. Rights go in as ToStringSQL text and come back
 * through ToListUserRight.
 */
using Dapper;
using LorvaTec.Application.Interfaces;
using Microsoft.Extensions.Configuration;
using Models.Entities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace LorvaTec.Infrastructure.Repositories
{
    /// <summary>
    /// Users of the "DefalutConnection" database; rights are kept as the text of ToStringSQL.
    /// </summary>
    public class UserRepository : IUser
    {
        /// <summary>
        /// Shared by the insert in CreateNewUser and both selects; ToUser reads the same names
        /// back.
        /// </summary>
        private const string Columns = "Id,Username,Password,MaxPasswordTryTime,LastLogin,UserRights";
        private readonly IConfiguration configuration;

        public UserRepository(IConfiguration configuration)
        {
            this.configuration = configuration;
            var key = new byte[24]; // key placeholder
            var salt = new byte[8]; // salt placeholder
            // The configured values hold '~' where the encrypted text has '=', so the '=' is put
            // back before decrypting.
            Username = Encryption.Decrypt.Password(configuration["userid"].Replace("~", "="), key, salt);
            Password = Encryption.Decrypt.Password(configuration["password"].Replace("~", "="), key, new byte[8] /* salt placeholder */);
        }
        public string Username { get; }
        public string Password { get; }

        /// <summary>
        /// The configured connection string is a format string: {0} takes Username and {1} takes
        /// Password.
        /// </summary>
        private SqlConnection Connection() =>
            new SqlConnection(string.Format(configuration.GetConnectionString("DefalutConnection"), Username, Password));

        public async Task<string> CreateNewUser(User user)
        {
            try
            {
                // This lookup runs inside the try, so a failing lookup is returned as its message,
                // just as a failing insert is.
                if (await GetUserById(user.Id) != null)
                    return $"ID:{user.Id} is Exist;记录已存在!";
                using (var connection = Connection())
                {
                    await connection.ExecuteAsync($"insert into Users ({Columns}) values (@Id,@Username,@Password,@MaxPasswordTryTime,@LastLogin,@UserRights)",
                        new { user.Id, user.Username, user.Password, user.MaxPasswordTryTime, LastLogin = DateTime.Now, UserRights = user.UserRights.ToStringSQL() });
                    return "OK";
                }
            }
            catch (Exception ex) { return ex.Message; }
        }

        public async Task<string> Login(int Id, string Password)
        {
            try
            {
                using (var connection = Connection())
                {
                    // One statement both checks the Id and password pair and stamps LastLogin. A
                    // wrong Id or password updates no row, and that gives the failure text.
                    var rows = await connection.ExecuteAsync("update Users set LastLogin=@LastLogin where Id=@Id and Password=@Password", new { LastLogin = DateTime.Now, Id, Password });
                    return rows > 0 ? "OK" : "Wrong user id or password!";
                }
            }
            catch (Exception ex) { return ex.Message; }
        }

        public async Task<User> GetUserById(int Id)
        {
            using (var connection = Connection())
            {
                var rows = await connection.QueryAsync($"select {Columns} from Users where Id=@Id", new { Id });
                // Null when no user has this Id; CreateNewUser relies on that to detect a
                // duplicate.
                return rows.Select(ToUser).FirstOrDefault();
            }
        }

        public async Task<List<User>> GetUsersList()
        {
            using (var connection = Connection())
            {
                var rows = await connection.QueryAsync($"select {Columns} from Users order by Id");
                return rows.Select(ToUser).ToList();
            }
        }

        /// <summary>
        /// A null MaxPasswordTryTime becomes 0, a null LastLogin becomes DateTime.MinValue, and
        /// null rights become an empty string for ToListUserRight.
        /// </summary>
        private static User ToUser(dynamic row) => new User
        {
            Id = row.Id,
            Username = row.Username,
            Password = row.Password,
            MaxPasswordTryTime = row.MaxPasswordTryTime ?? 0,
            LastLogin = row.LastLogin ?? default(DateTime),
            UserRights = ((string)row.UserRights ?? string.Empty).ToListUserRight()
        };

        public async Task<string> UpdateNameAndPassword(int Id, string Username, string Oldpassword, string Newpassword)
        {
            try
            {
                using (var connection = Connection())
                {
                    // The old password guards both changes: with a wrong one, neither the name nor
                    // the password changes.
                    var rows = await connection.ExecuteAsync("update Users set Username=@Username, Password=@Newpassword where Id=@Id and Password=@Oldpassword",
                        new { Username, Newpassword, Id, Oldpassword });
                    return rows > 0 ? "OK" : "Wrong user id or old password!";
                }
            }
            catch (Exception ex) { return ex.Message; }
        }

        public async Task<string> UpdateNameAndRights(User user)
        {
            try
            {
                using (var connection = Connection())
                {
                    // Password and LastLogin are left as they are.
                    var rows = await connection.ExecuteAsync("update Users set Username=@Username, UserRights=@UserRights, MaxPasswordTryTime=@MaxPasswordTryTime where Id=@Id",
                        new { user.Username, UserRights = user.UserRights.ToStringSQL(), user.MaxPasswordTryTime, user.Id });
                    return rows > 0 ? "OK" : $"{user.Id} is not exist!不存在！";
                }
            }
            catch (Exception ex) { return ex.Message; }
        }

        /// <summary>
        /// The new password is the Base64 text of the Id's digits.
        /// </summary>
        public async Task<string> ResetPassword(int id)
        {
            try
            {
                using (var connection = Connection())
                {
                    // For id 12 the text "12" is the bytes 0x31 0x32, which encode to "MTI=".
                    var rows = await connection.ExecuteAsync("update Users set Password=@Password where Id=@Id",
                        new { Password = Convert.ToBase64String(Encoding.UTF8.GetBytes(id.ToString())), Id = id });
                    return rows > 0 ? "OK" : $"{id} is not exist!不存在！";
                }
            }
            catch (Exception ex) { return ex.Message; }
        }

        public async Task<string> DeleteUserById(int id)
        {
            try
            {
                using (var connection = Connection())
                {
                    // Zero rows deleted is reported the same way as in UpdateNameAndRights and
                    // ResetPassword.
                    var rows = await connection.ExecuteAsync("delete from Users where Id=@Id", new { Id = id });
                    return rows > 0 ? "OK" : $"{id} is not exist!不存在！";
                }
            }
            catch (Exception ex) { return ex.Message; }
        }
    }
}
