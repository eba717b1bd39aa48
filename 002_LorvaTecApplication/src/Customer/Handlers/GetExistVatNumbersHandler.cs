/*
 * Answers a GetExistVatNumbersCommand by awaiting GetExistVatNumbers on the injected ICustomer and
 * returning that list unchanged. The request carries no data, and the store call takes no
 * cancellation token.
 */
using LorvaTec.Application.Customer.Commands;
using LorvaTec.Application.Interfaces;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Customer.Handlers
{
    public class GetExistVatNumbersHandler : IRequestHandler< GetExistVatNumbersCommand, List<string>>
    {
        private readonly ICustomer customer;

        public GetExistVatNumbersHandler(ICustomer customer)
        {
            this.customer = customer;
        }
        public async Task<List<string>> Handle(GetExistVatNumbersCommand request, CancellationToken cancellationToken)
        {
            return await customer.GetExistVatNumbers();
        }
    }
}
