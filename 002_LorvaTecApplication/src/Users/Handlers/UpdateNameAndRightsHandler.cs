/*
 * Maps the incoming command, a User subclass, to a new User through AutoMapper and passes that
 * User to the user store's UpdateNameAndRights, returning the store's string. AutoMapper copies
 * the members onto a separate User instance, so the store never sees the command type.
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
    class UpdateNameAndRightsHandler:IRequestHandler<UpdateNameAndRightsCommand,string>
    {
        private readonly IUser user;
        private readonly IMapper mapper;

        public UpdateNameAndRightsHandler(IUser user, IMapper mapper)
        {
            this.user = user;
            this.mapper = mapper;
        }

        public async Task<string> Handle(UpdateNameAndRightsCommand request, CancellationToken cancellationToken)
        {
            return await user.UpdateNameAndRights(mapper.Map<User>(request));
        }
    }
}
