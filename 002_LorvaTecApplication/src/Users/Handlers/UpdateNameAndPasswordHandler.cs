/*
 * Unpacks the command into four positional arguments for the user store's UpdateNameAndPassword
 * and returns its string result.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Users.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Users.Handlers
{
    public class UpdateNameAndPasswordHandler:IRequestHandler<UpdateNameAndPasswordCommand,string>
    {
        private readonly IUser user;

        public UpdateNameAndPasswordHandler(IUser user)
        {
            this.user = user;
        }

        public async Task<string> Handle(UpdateNameAndPasswordCommand request, CancellationToken cancellationToken)
        {
            // Argument order matters: OldPassword comes before NewPassword, and because both are
            // strings, swapping them would still compile.
            return await user.UpdateNameAndPassword(
                request.Id,
                request.Name,
                request.OldPassword,
                request.NewPassword
                );
        }
    }
}
