/*
 * Maps the create-user and update-name-and-rights commands onto the User entity that IUser methods
 * accept.
 */
using AutoMapper;
using LorvaTec.Application.Users.Commands;

namespace LorvaTec.Application.MappingProfiles
{
    class UserMappingProfile:Profile
    {
        public UserMappingProfile()
        {
            CreateMap<CreateNewUserCommand, Models.Entities.User>();
            CreateMap<UpdateNameAndRightsCommand, Models.Entities.User>();
        }
    }
}
