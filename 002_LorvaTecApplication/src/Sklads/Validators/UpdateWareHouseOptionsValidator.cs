/*
 * Validates UpdateWareHouseOptionsCommand by requiring a non-empty Barcode; null, empty or
 * whitespace strings fail with the message given.
 */
using FluentValidation;
using LorvaTec.Application.Sklads.Commands;

namespace LorvaTec.Application.Sklads.Validators
{
    public class UpdateWareHouseOptionsValidator : AbstractValidator<UpdateWareHouseOptionsCommand>
    {
        public UpdateWareHouseOptionsValidator()
        {
            RuleFor(r => r.Barcode)
                .NotEmpty()
                .WithMessage("Barocde is required!");
        }
    }
}
