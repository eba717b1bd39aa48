/*
 * Rejects an InsertOneRecordCommand whose Barcode or Nazov is empty. When it runs through
 * ValidationBehavior, a request missing both values reports two errors.
 */
using FluentValidation;
using LorvaTec.Application.Inventory.Commands;

namespace LorvaTec.Application.Inventory.Validators
{
    public class InsertOneRecordCommandValidator : AbstractValidator<InsertOneRecordCommand>
    {
        public InsertOneRecordCommandValidator()
        {
            RuleFor(t => t.Barcode).NotEmpty().WithMessage("Barcode is required!");
            RuleFor(t => t.Nazov).NotEmpty().WithMessage("Nazov is required!");
        }
    }
}
