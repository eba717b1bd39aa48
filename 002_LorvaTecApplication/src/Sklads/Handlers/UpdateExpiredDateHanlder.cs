/*
 * Forwards the command's Barcode and ExpiryDate strings, without parsing them, to
 * ISkladsRepository.UpdateExpiredDate through the unit of work, and returns its string result. A
 * date in the wrong format is left for the repository to handle.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class UpdateExpiredDateHanlder : IRequestHandler<UpdateExpiredDateCommand, string>
    {
        private readonly IUnitofWork unitofWork;

        public UpdateExpiredDateHanlder(IUnitofWork unitofWork)
        {
            this.unitofWork = unitofWork;

        }
        public async Task<string> Handle(UpdateExpiredDateCommand request, CancellationToken cancellationToken)
        {
            return await unitofWork.Sklads.UpdateExpiredDate(request.Barcode, request.ExpiryDate);
        }
    }
}
