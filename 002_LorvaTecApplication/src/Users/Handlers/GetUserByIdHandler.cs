/*
 * Answers GetUserByIdCommand by awaiting the user store's GetUserById with the request's Id and
 * returning the User it yields. Whatever the store gives back for an unknown id reaches the caller
 * unchanged.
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
    public class GetUserByIdHandler:IRequestHandler<GetUserByIdCommand,User>
    {
        private readonly IUser user;
        private readonly IMapper mapper;

        public GetUserByIdHandler(IUser user, IMapper mapper)
        {
            this.user = user;
            this.mapper = mapper;
        }

        /// <summary>
        /// No validator exists for this command, so an Id of zero reaches storage.
        /// </summary>
        public async Task<User> Handle(GetUserByIdCommand request, CancellationToken cancellationToken)
        {
            return await user.GetUserById(request.Id);
        }
    }
}
