/*
 * Request for the single SkladDto looked up by its Barcode.
 */
using LorvaTec.Application.Sklads.Dto;
using Models.Entities;
using MediatR;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetSkladByBarcodeQuery : IRequest<SkladDto>
    {
        public string Barcode { get; set; }
    }

}
