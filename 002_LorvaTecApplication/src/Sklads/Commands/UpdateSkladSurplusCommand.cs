using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    /// <summary>
    /// Carries a Barcode and a float Surplus, which are passed to the repository's UpdateSurplus.
    /// </summary>
    public class UpdateSkladSurplusCommand: IRequest<int>
    {
        public string Barcode { get; set; }
        public float Surplus { get; set; }
    }
}
