/*
 * Carries a Barcode and a float Quantity, matching the parameters and string result of
 * MinusSurplus.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    public class MinusSurplusCommand: IRequest<string>
    {
        public string Barcode { get; set; }
        public float Quantity { get; set; }
    }
}
