/*
 * FluentValidation rules for GetDetailByBarcodeCommand; the barcode must be supplied, and
 * FluentValidation's NotEmpty also rejects a string of only whitespace.
 */
using FluentValidation;
using LorvaTec.Application.ProofReadings.Commands;

namespace LorvaTec.Application.ProofReadings.Validators
{
    public class GetDetailByBarcodeValidator : AbstractValidator<GetDetailByBarcodeCommand>
    {
        public GetDetailByBarcodeValidator()
        {
            // Null and an empty string are both rejected.
            RuleFor(t => t.barcode).NotEmpty().WithMessage("Barcode is required!");       
        }
    }
   
}
