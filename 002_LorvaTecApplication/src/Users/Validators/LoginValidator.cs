/*
 * Checks a login request before its handler: the Id must not be zero, and the Password must not be
 * null, empty or whitespace.
 */
using FluentValidation;
using LorvaTec.Application.Users.Commands;

namespace LorvaTec.Application.Users.Validators
{
    public class LoginValidator:AbstractValidator<LoginCommand>
    {
        public LoginValidator()
        {
            RuleFor(t => t.Id)
              .NotEqual(0).WithMessage("Id is required!");
            RuleFor(t =>t.Password)
              .NotEmpty().WithMessage("Passwords is required!");
       
         
        }
    }
}
