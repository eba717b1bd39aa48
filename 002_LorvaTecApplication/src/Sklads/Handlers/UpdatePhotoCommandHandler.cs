/*
 * Passes the command's Barcode and Picture to ISkladsRepository.UpdatePhoto through the unit of
 * work and returns the repository's integer result unchanged. No mapping or validation happens in
 * between.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class UpdatePhotoCommandHandler : IRequestHandler<UpdatePhotoCommand, int>
    {
        public UpdatePhotoCommandHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<int> Handle(UpdatePhotoCommand request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.UpdatePhoto(request.Barcode, request.Picture);
        }
    }
}
