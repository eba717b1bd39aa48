/*
 * Request carrying one user Id; its validator rejects zero.
 */
using AutoMapper;
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Users.Commands
{
    public class DeleteUserByIdCommand:IRequest<string>
    {
        public int Id { get; set; }
    }
}
