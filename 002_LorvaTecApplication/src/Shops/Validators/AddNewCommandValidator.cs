/*
 * Validation rules for AddNewCommand, evaluated in the pipeline before its handler; each failing
 * rule adds its own message.
 */
using FluentValidation;
using LorvaTec.Application.Shops.Commands;
using Models.Entities;

namespace LorvaTec.Application.Shops.Validators
{
    public class AddNewCommandValidator : AbstractValidator<AddNewCommand>
    {
        public AddNewCommandValidator()
        {
            // Only exactly zero fails, so a negative Suma such as -5 passes.
            RuleFor(t => t.Suma)
              .NotEqual(0).WithMessage("Suma Must not equal to Zero");
            RuleFor(t => t.ByUser)
              .NotEmpty().WithMessage("The Current user is required!");
            RuleFor(r => r.ShoppingLists)
              .NotNull().WithMessage("Content ShoppingList is required!");
        }
    }
}
