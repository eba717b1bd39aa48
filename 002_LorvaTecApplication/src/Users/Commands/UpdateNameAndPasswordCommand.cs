/*
 * Carries the four values the handler passes on, in this order: Id, Name, OldPassword and
 * NewPassword.
 */
using AutoMapper;
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Users.Commands
{
    public class UpdateNameAndPasswordCommand:IRequest<string>
    {

        public int Id { get; set; }
        public string Name { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
