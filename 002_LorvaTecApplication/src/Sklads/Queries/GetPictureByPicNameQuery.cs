/*
 * Request naming a picture; its handler returns a string for that name.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetPictureByPicNameQuery : IRequest<string>
    {
        public string PictureName { get; set; }
    }
    
}
