/*
 * FluentValidation rules for UpdateOneSummaryCommand that reject a ProofId equal to 0, the int
 * default.
 */
using FluentValidation;
using LorvaTec.Application.ProofReadings.Commands;

namespace LorvaTec.Application.ProofReadings.Validators
{
    internal class UpdateOneSummaryValidator : AbstractValidator<UpdateOneSummaryCommand>
    {
        public UpdateOneSummaryValidator()
        {
            RuleFor(t => t.ProofId).NotEqual(0).WithMessage("Id is required!");
        }
    }
}
