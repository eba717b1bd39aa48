/*
 * FluentValidation rules for GetOneProofReadingByIdCommand, with a NotNull rule on Id that reports
 * "Id is required!".
 */
using FluentValidation;
using LorvaTec.Application.ProofReadings.Commands;

namespace LorvaTec.Application.ProofReadings.Validators
{
    public class GetOneProofReadingByIdValidator : AbstractValidator<GetOneProofReadingByIdCommand>
    {
        public GetOneProofReadingByIdValidator()
        {
            RuleFor(t => t.Id).NotNull().WithMessage("Id is required!");
        }
    }
}
