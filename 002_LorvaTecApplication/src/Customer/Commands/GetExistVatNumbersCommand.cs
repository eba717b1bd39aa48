/*
 * A request with no parameters, answered with a list of strings.
 */
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Customer.Commands
{
    public class GetExistVatNumbersCommand: IRequest<List<string>>
    {
    }
}
