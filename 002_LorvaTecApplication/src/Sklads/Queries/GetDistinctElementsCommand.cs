/*
 * Empty request for the distinct FoodCategory list from the repository.
 */
using Models.App.CashRegister;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetDistinctElementsCommand : IRequest<List<FoodCategory>>
    {
    }

    
}
