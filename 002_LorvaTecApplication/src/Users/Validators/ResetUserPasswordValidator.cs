/*
 * One rule: the Id to reset must not be zero, so negative values such as -1 still pass.
 */
using FluentValidation;
using LorvaTec.Application.Users.Commands;

namespace LorvaTec.Application.Users.Validators
{
    public class ResetUserPasswordValidator:AbstractValidator<ResetUserPasswordCommand>
    {
        public ResetUserPasswordValidator()
        {
            RuleFor(t => t.Id)
              .NotEqual(0).WithMessage("Id is required!");
         
         
        }
    }
}
