/*
 * Requires all four values of a name-and-password update: a non-zero Id and a non-empty Name,
 * OldPassword and NewPassword. Nothing here compares the two passwords, so identical old and new
 * values pass.
 */
using FluentValidation;
using LorvaTec.Application.Users.Commands;

namespace LorvaTec.Application.Users.Validators
{
    class UpdateNameAndPasswordValidator:AbstractValidator<UpdateNameAndPasswordCommand>
    {
        public UpdateNameAndPasswordValidator()
        {
            RuleFor(t => t.Id)
              .NotEqual(0).WithMessage("Id is required!");
            RuleFor(t => t.Name)
              .NotEmpty().WithMessage("Name is required!");
            RuleFor(t => t.OldPassword)
              .NotEmpty().WithMessage("Old Password is required!");
            RuleFor(t => t.NewPassword)
              .NotEmpty().WithMessage("New Password is required!");
         
         
        }
    }
}
