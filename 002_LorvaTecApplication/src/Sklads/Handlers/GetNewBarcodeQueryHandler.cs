/*
 * Asks the Sklads repository for a new barcode string via GetNewBarcode; the request has no
 * properties, so the result depends entirely on the repository at the time of the call.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Queries;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetNewBarcodeQueryHandler : IRequestHandler<GetNewBarcodeQuery, string>
    {
        public GetNewBarcodeQueryHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<string> Handle(GetNewBarcodeQuery request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.GetNewBarcode();
        }
    }
}
