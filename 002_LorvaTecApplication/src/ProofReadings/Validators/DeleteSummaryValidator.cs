/*
 * FluentValidation rules for DeleteSummaryCommand: a ProofId of 0, the int default, is rejected.
 */
using FluentValidation;
using LorvaTec.Application.ProofReadings.Commands;

namespace LorvaTec.Application.ProofReadings.Validators
{
    internal class DeleteSummaryValidator : AbstractValidator<DeleteSummaryCommand>
    {
        public DeleteSummaryValidator()
        {
            RuleFor(t => t.ProofId).NotEqual(0).WithMessage("ProofId is required!");
        }
    }
}
