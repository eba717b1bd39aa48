using AutoMapper;
using MediatR;
using LorvaTec.Application.Common.Mappings;
using Models.Entities;

namespace LorvaTec.Application.Users.Commands
{
    /// <summary>
    /// Id defaults to zero, which the validator rejects.
    /// </summary>
    public class DeleteUserByIdCommand:IRequest<string>
    {
        public int Id { get; set; }
    }
}
