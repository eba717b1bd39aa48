/*
 * Requires only that an UpdateOneCommand names its user; ByUser fails when it is null, empty or
 * whitespace-only.
 */
using FluentValidation;
using LorvaTec.Application.Shops.Commands;

namespace LorvaTec.Application.Shops.Validators
{
    public class UpdateOneCommandValidator:AbstractValidator<UpdateOneCommand>
    {
        public UpdateOneCommandValidator()
        {
          
            RuleFor(t => t.ByUser)
              .NotEmpty().WithMessage("The Current user is required!");
        }
    }
}
