/*
 * Request carrying one Id, answered with a User entity.
 */
using AutoMapper;
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Users.Commands
{
    public class GetUserByIdCommand : IRequest<User>
    {
        public int Id { get; set; }
    }
}
