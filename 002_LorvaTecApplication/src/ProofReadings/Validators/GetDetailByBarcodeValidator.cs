using FluentValidation;
using LorvaTec.Application.ProofReadings.Commands;

namespace LorvaTec.Application.ProofReadings.Validators
{
    /// <summary>
    /// Requires a barcode before the lookup is made.
    /// </summary>
    public class GetDetailByBarcodeValidator : AbstractValidator<GetDetailByBarcodeCommand>
    {
        public GetDetailByBarcodeValidator()
        {
            // Only null is rejected; an empty string still passes this rule.
            RuleFor(t => t.barcode).NotNull().WithMessage("Barcode is required!");       
        }
    }
   
}
