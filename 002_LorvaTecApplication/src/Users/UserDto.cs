/*
 * A User subtype that adds only an empty parameterless constructor.
 */
using AutoMapper;
using LorvaTec.Application.Users.Commands;
using Models.Entities;

namespace LorvaTec.Application.Users
{
    public class UserDto:User
    {
        public UserDto()
        {

        }
       
    }
}
