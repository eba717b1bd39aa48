/*
 * Request carrying only the Id whose password is reset.
 */
using AutoMapper;
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Users.Commands
{
    public class ResetUserPasswordCommand:IRequest<string>
    {
        public int Id { get; set; }
    }
}
