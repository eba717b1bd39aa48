/*
 * Deletes one user by passing the command's Id to the user store and returning that store's string
 * reply. The Id has already been checked against zero in the pipeline.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Users.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Users.Handlers
{
    public class DeleteUserByIdHandler:IRequestHandler<DeleteUserByIdCommand,string>
    {
         private readonly IUser user;

        public DeleteUserByIdHandler(IUser user)
        {
            this.user = user;
        }

        public async Task<string> Handle(DeleteUserByIdCommand request, CancellationToken cancellationToken)
        {
            return await user.DeleteUserById(request.Id);
        }
    }
}
