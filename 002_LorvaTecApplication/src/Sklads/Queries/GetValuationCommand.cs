/*
 * Empty request whose string answer is the repository's valuation.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetValuationCommand : IRequest<string>{}
    
}
