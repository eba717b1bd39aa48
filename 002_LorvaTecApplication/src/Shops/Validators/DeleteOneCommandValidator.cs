/*
 * Rejects a DeleteOneDocumentCommand whose DocumentId is zero, which is the default when the id is
 * never set. Negative ids pass.
 */
using FluentValidation;
using LorvaTec.Application.Shops.Commands;
using LorvaTec.Application.Users.Commands;

namespace LorvaTec.Application.Shops.Validators
{
    public class DeleteOneCommandValidator : AbstractValidator<DeleteOneDocumentCommand>
    {
        public DeleteOneCommandValidator()
        {
            RuleFor(t => t.DocumentId)
              .NotEqual(0).WithMessage("Document Id is required and not equals to Zero");
      
        }
    }
}
