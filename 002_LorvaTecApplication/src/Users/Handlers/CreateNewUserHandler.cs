/*
 * Creates a user. The command already derives from User, but AutoMapper maps it into a new User
 * instance before it reaches the user store. The store therefore receives a User object rather
 * than the command itself.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Users.Commands;
using MediatR;
using Models.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Users.Handlers
{
    class CreateNewUserHandler : IRequestHandler<CreateNewUserCommand, string>
    {
        private readonly IUser user;
        private readonly IMapper mapper;

        public CreateNewUserHandler(IUser user, IMapper mapper)
        {
            this.user = user;
            this.mapper = mapper;
        }
        

        public async Task<string> Handle(CreateNewUserCommand request, CancellationToken cancellationToken)
        {
            return await user.CreateNewUser(mapper.Map<User>(request));
        }
    }
}
