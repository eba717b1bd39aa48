/*
 * FluentValidation rules for MinusSurplusCommand: Barcode must not be null, empty or whitespace,
 * and Quantity must not be null, each failure carrying the message shown.
 */
using FluentValidation;
using LorvaTec.Application.Sklads.Commands;



namespace LorvaTec.Application.Sklads.Validators
{
    public class MinusSurplusCommandValidator : AbstractValidator<MinusSurplusCommand>
    {
        public MinusSurplusCommandValidator()
        {
            RuleFor(t => t.Barcode)
                .NotEmpty()
                .WithMessage("barcode is required!");
            RuleFor(t => t.Quantity)
                .NotNull()
                .WithMessage("Quantity is required!");
        }
    }
}
