/*
 * Resolves a picture by name: PictureName from the request is passed to the repository's
 * GetPictureByPicName, and the string it returns goes back to the caller unchanged.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Queries;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetPictureByPicNameQueryHandler : IRequestHandler<GetPictureByPicNameQuery, string>
    {
        public GetPictureByPicNameQueryHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<string> Handle(GetPictureByPicNameQuery request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.GetPictureByPicName(request.PictureName);
        }
    }
}
