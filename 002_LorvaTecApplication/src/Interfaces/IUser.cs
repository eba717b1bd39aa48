/*
 * The user account contract. UserMappingProfile maps commands onto the User entity that
 * CreateNewUser and UpdateNameAndRights take, and most of the operations return a string.
 */
using Models.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorvaTec.Application.Interfaces
{
    public interface IUser
    {
        Task<string> CreateNewUser(User user);
        Task<string> ResetPassword(int id);
        Task<string> Login(int Id, string Password);
        Task<User> GetUserById(int Id);
        Task<string> UpdateNameAndPassword(int Id, string Username, string Oldpassword, string Newpassword);
        Task<List<User>> GetUsersList();
        Task<string> UpdateNameAndRights(User user);
        Task<string> DeleteUserById(int id);
    }
}
