/*
 * Request with no members, answered with a List of User.
 */
using AutoMapper;
using MediatR;
using Models.Entities;
using System.Collections.Generic;

namespace LorvaTec.Application.Users.Commands
{
    public class GetUsersListCommand : IRequest<List<User>>
    {
    }
}
