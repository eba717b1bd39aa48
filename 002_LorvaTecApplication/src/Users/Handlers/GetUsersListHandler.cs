/*
 * Returns the user store's list of users in answer to the memberless GetUsersListCommand. The
 * request object itself is never read, and the list comes back here without filtering or mapping.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Users.Commands;
using MediatR;
using Models.Entities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Users.Handlers
{
    public class GetUsersListHandler : IRequestHandler<GetUsersListCommand, List<User>>
    {
        private readonly IUser user;

        public GetUsersListHandler(IUser user)
        {
            this.user = user;
        }

        public async Task<List<User>> Handle(GetUsersListCommand request, CancellationToken cancellationToken)
        {
            return await user.GetUsersList();
        }
    }
}
