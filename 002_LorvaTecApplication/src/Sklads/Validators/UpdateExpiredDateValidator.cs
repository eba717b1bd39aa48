/*
 * Validates UpdateExpiredDateCommand by requiring a non-empty Barcode; null, empty or
 * whitespace-only values fail with the given message.
 */
using FluentValidation;
using LorvaTec.Application.Sklads.Commands;

namespace LorvaTec.Application.Sklads.Validators
{
    public class UpdateExpiredDateValidator : AbstractValidator<UpdateExpiredDateCommand>
    {
        public UpdateExpiredDateValidator()
        {
            RuleFor(t => t.Barcode)
                 .NotEmpty()
                 .WithMessage("Barcode is required!");
        }
    }
}
