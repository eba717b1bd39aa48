/*
 * Passes the login Id and Password straight to the user store and returns its string. The
 * pipeline's validator has already checked the Id for zero and the Password for emptiness.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Users.Commands;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Users.Handlers
{
    public class LoginHandler:IRequestHandler<LoginCommand,string>
    {
        private readonly IUser user;

        public LoginHandler(IUser user)
        {
            this.user = user;
        }

        public async Task<string> Handle(LoginCommand request, CancellationToken cancellationToken)
        {
            return await user.Login(request.Id, request.Password);
        }
    }
}
