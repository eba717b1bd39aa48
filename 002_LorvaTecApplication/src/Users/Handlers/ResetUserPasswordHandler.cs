/*
 * Asks the user store to reset the password of the user whose Id the command carries, and returns
 * the store's string reply unchanged. Validation flags zero Ids before this handler runs.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Users.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Users.Handlers
{
    public class ResetUserPasswordHandler:IRequestHandler<ResetUserPasswordCommand,string>
    {
        private readonly IUser user;

        public ResetUserPasswordHandler(IUser user)
        {
            this.user = user;
        }

        public async Task<string> Handle(ResetUserPasswordCommand request, CancellationToken cancellationToken)
        {
            return await user.ResetPassword(request.Id);
        }
    }
}
