/*
 * Validates UpdateSkladCommand: Nazov and Barcode must be non-empty and Cena non-null; no custom
 * messages are set, so FluentValidation's default messages describe failures.
 */
using FluentValidation;
using LorvaTec.Application.Sklads.Commands;
using MediatR;



namespace LorvaTec.Application.Sklads.Validators
{
    public class UpdateSkladCommandValidator : AbstractValidator<UpdateSkladCommand>
    {
        public UpdateSkladCommandValidator()
        {
            RuleFor(t => t.Nazov)
                .NotEmpty();
            RuleFor(t => t.Barcode)
                .NotEmpty();
            RuleFor(t => t.Cena)
                .NotNull();
            
        }
    }

    
}
