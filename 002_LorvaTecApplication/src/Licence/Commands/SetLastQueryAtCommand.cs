/*
 * Carries a string Value that is passed unchanged to ILicenceId.SetLastQuery.
 */
using MediatR;

namespace LorvaTec.Application.Licence.Commands
{
    public class SetLastQueryAtCommand: IRequest<string>
    {
        public string Value { get; set; }
    }
}
