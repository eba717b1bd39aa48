/*
 * FluentValidation rules for NewArrivalCommand: Quantity and ExpiryDate must be non-null and
 * Barcode non-empty, each failure reported with its own message.
 */
using FluentValidation;
using LorvaTec.Application.Sklads.Commands;
using MediatR;



namespace LorvaTec.Application.Sklads.Validators
{
    public class NewArrivalCommandValidator : AbstractValidator<NewArrivalCommand>
    {
        public NewArrivalCommandValidator()
        {
            RuleFor(t => t.Quantity)
                .NotNull()
                .WithMessage("Quantity is required!");
            RuleFor(t => t.Barcode)
                .NotEmpty()
                .WithMessage("Barcode is required!");
            // The rules are independent, so a request missing all three values yields three
            // errors.
            RuleFor(t => t.ExpiryDate)
                .NotNull()
                .WithMessage("ExpiryDate is required!");
        }
    }

    
}
