/*
 * Carries an Id and a Password; the reply to logging in is a string.
 */
using AutoMapper;
using MediatR;
using Models.Entities;

namespace LorvaTec.Application.Users.Commands
{
    public class LoginCommand : IRequest<string>
    {
        public int Id { get; set; }
        public string Password { get; set; }
    }
}
