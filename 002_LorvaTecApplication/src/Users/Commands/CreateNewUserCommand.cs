/*
 * Request that is itself a User, sent to get a string reply.
 */
using AutoMapper;
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Users.Commands
{
    public class CreateNewUserCommand : User, IRequest<string>
    {
    }
}
