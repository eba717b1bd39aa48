/*
 * Rules for AddOneProductCommand, checked ahead of its handler: a non-zero discounted price, a
 * non-empty product name and a non-empty user.
 */
using FluentValidation;
using LorvaTec.Application.Shops.Commands;

namespace LorvaTec.Application.Shops.Validators
{
    public class AddOneProductCommandValidator:AbstractValidator<AddOneProductCommand>
    {
        public AddOneProductCommandValidator()
        {
            RuleFor(t => t.PriceAfterDiscount)
              .NotEqual(0).WithMessage("Price Must not equal to Zero");
            // NotEmpty on text also rejects null and whitespace-only values such as " ".
            RuleFor(t => t.ProductName)
              .NotEmpty().WithMessage("ProductName is required!");
            RuleFor(t => t.ByUser)
              .NotEmpty().WithMessage("Client is required!");
        }
    }
}
