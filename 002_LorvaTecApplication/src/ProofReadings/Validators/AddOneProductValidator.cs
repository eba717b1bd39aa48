/*
 * FluentValidation rules for InsertOneProductCommand: Nazov and Barcode must not be null, empty or
 * whitespace, and ProofId must differ from 0.
 */
using FluentValidation;
using LorvaTec.Application.ProofReadings.Commands;

namespace LorvaTec.Application.ProofReadings.Validators
{
    internal class AddOneProductValidator : AbstractValidator<InsertOneProductCommand>
    {
        public AddOneProductValidator()
        {
            RuleFor(t => t.Nazov).NotEmpty().WithMessage("Nazov is required!");
            RuleFor(t => t.Barcode).NotEmpty().WithMessage("Barcode is required!");
            // A ProofId of 0, the int default, counts as not supplied.
            RuleFor(t=>t.ProofId).NotEqual(0).WithMessage("ProofId is required!");
        }
    }
}
