/*
 * Single rule for MarkAsPrintedCommand: DocumentId must not be zero. Any other value passes,
 * negative ones included.
 */
using FluentValidation;
using LorvaTec.Application.Shops.Commands;

namespace LorvaTec.Application.Shops.Validators
{
    public class MarkAsPrintedCommandValidator:AbstractValidator<MarkAsPrintedCommand>
    {
        public MarkAsPrintedCommandValidator()
        {
            RuleFor(r => r.DocumentId)
              .NotEqual(0).WithMessage("Document id is required!");
        }
    }
}
