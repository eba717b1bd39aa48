/*
 * Request that inherits every User member, answered with a string.
 */
using AutoMapper;
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Users.Commands
{
    public class UpdateNameAndRightsCommand :User, IRequest<string>
    {
    }
}
