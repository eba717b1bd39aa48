/*
 * Request for the SkladDto records related to the given Element value.
 */
using LorvaTec.Application.Sklads.Dto;
using MediatR;
using System.Collections.Generic;


namespace LorvaTec.Application.Sklads.Queries
{
    public class GetSkladsByElementQuery : IRequest<List<SkladDto>>
    {
        public string Element { get; set; }


    }

}
