using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    /// <summary>
    /// Carries Photo fields as a request; Barcode and Picture are passed to UpdatePhoto.
    /// </summary>
    public class UpdatePhotoCommand: Models.Entities.Photo, IRequest<int>
    {
    }
}
