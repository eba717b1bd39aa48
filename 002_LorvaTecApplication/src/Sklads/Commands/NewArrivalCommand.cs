/*
 * Carries NewArrivals fields as a request, shaped to match the string result of
 * ISkladsRepository.NewArrival.
 */
using MediatR;

namespace LorvaTec.Application.Sklads.Commands
{
    public class NewArrivalCommand: Models.Entities.NewArrivals, IRequest<string>
    {
    }
}
