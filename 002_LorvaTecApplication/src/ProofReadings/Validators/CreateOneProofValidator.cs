/*
 * FluentValidation rules for CreateOneProofCommand that require an Items collection and a
 * non-empty Nazov on every item.
 */
using FluentValidation;
using LorvaTec.Application.ProofReadings.Commands;
using System.Linq;

namespace LorvaTec.Application.ProofReadings.Validators
{
    internal class CreateOneProofValidator : AbstractValidator<CreateOneProofCommand>
    {
        public CreateOneProofValidator()
        {
            RuleFor(t => t.Items).NotNull().WithMessage("Item is required!");
            // The null guard keeps Any from running on a null Items; that case is reported by the
            // rule above instead.
            RuleFor(t => t.Items != null && t.Items.Any(i=> string.IsNullOrEmpty(i.Nazov))).NotEqual(true).WithMessage("product Name is required!");
        }
    }
}
