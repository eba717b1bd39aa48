/*
 * Requires Username and Password on a new user. NotEmpty fails null, empty and whitespace-only
 * strings, and no other User member is checked here.
 */
using FluentValidation;
using LorvaTec.Application.Users.Commands;

namespace LorvaTec.Application.Users.Validators
{
    public class CreateNewUserValidator:AbstractValidator<CreateNewUserCommand>
    {
        public CreateNewUserValidator()
        {

            RuleFor(t => t.Username)
              .NotEmpty().WithMessage("Username is required!");
            RuleFor(t => t.Password)
              .NotEmpty().WithMessage("Password is required!");
       
         
        }
    }
}
