/*
 * Rules for UpdateNameAndRightsCommand: the Id must be non-zero, the Username non-empty and
 * UserRights present.
 */
using FluentValidation;
using LorvaTec.Application.Users.Commands;

namespace LorvaTec.Application.Users.Validators
{
    class UpdateNameAndRightsValidator:AbstractValidator<UpdateNameAndRightsCommand>
    {
        public UpdateNameAndRightsValidator()
        {
            RuleFor(t => t.Id)
              .NotEqual(0).WithMessage("Id is required!");
            RuleFor(t => t.Username)
              .NotEmpty().WithMessage("Username is required!");
            // NotNull rejects only null, so any non-null UserRights passes, empty or not.
            RuleFor(t => t.UserRights)
              .NotNull().WithMessage("UserRights is required!");
       
         
        }
    }
}
