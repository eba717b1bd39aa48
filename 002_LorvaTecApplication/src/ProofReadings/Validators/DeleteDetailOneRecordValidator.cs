/*
 * FluentValidation rules for DeleteDetailOneRecordCommand, declaring NotNull rules with their own
 * messages on both ProofId and Id.
 */
using FluentValidation;
using LorvaTec.Application.ProofReadings.Commands;

namespace LorvaTec.Application.ProofReadings.Validators
{
    public class DeleteDetailOneRecordValidator:AbstractValidator<DeleteDetailOneRecordCommand>
    {
        public DeleteDetailOneRecordValidator()
        {
            RuleFor(t => t.ProofId).NotNull().WithMessage("ProofId is required!");
            RuleFor(t=> t.Id).NotNull().WithMessage("Id is required!");
        }
    }
}
