/*
 * FluentValidation rules for CreateSkladCommand that require a non-empty Nazov and Barcode and a
 * non-null Cena, each rule with its own message.
 */
using FluentValidation;
using LorvaTec.Application.Sklads.Commands;

namespace LorvaTec.Application.Sklads.Validators
{
    public class CreateSkladCommandValidator : AbstractValidator<CreateSkladCommand>
    {
        public CreateSkladCommandValidator()
        {
            RuleFor(t => t.Nazov).NotEmpty().WithMessage("Produce name is required!");
            RuleFor(t => t.Barcode).NotEmpty().WithMessage("Barcode is required!");
            RuleFor(t => t.Cena).NotNull().WithMessage("Price is required!");
        }
    }
}
