/*
 * Empty request answered with a new barcode string from the repository.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetNewBarcodeQuery : IRequest<string>
    {
    }

    
}
