/*
 * Fails a GetOneShoppingListCommand whose DocumentId is zero, which is also the value an unset int
 * property holds.
 */
using FluentValidation;
using LorvaTec.Application.Shops.Queries;

namespace LorvaTec.Application.Shops.Validators
{
    public class GetOneShoppingListCommandValidator:AbstractValidator<GetOneShoppingListCommand>
    {
         public GetOneShoppingListCommandValidator()
        {
            RuleFor(r => r.DocumentId)
              .NotEqual(0).WithMessage("Document id is required!");
        }
    }
}
