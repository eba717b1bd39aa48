/*
 * Runs every registered validator on a request before its handler runs, collects all of their
 * errors, and throws them together, so the handler is reached only when no validator reports an
 * error.
 */
using FluentValidation;
using MediatR;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Common.Behaviors
{
    public class ValidationBehavior<Trequest, Tresponse> : IPipelineBehavior<Trequest, Tresponse>
    where Trequest : IRequest<Tresponse>
    {
        /// <summary>
        /// These are the validators injected for this request type; if none are registered, the
        /// request passes straight through.
        /// </summary>
        private readonly IEnumerable<IValidator<Trequest>> _validators;

        public ValidationBehavior(IEnumerable<IValidator<Trequest>> validators)
        {
            _validators = validators;
        }

        public Task<Tresponse> Handle(Trequest request, CancellationToken cancellationToken, RequestHandlerDelegate<Tresponse> next)
        {
            // Going to get a list of fluentvalidationresults for each validator

            var failures = _validators.Select(v => v.Validate(request))
                .SelectMany(result => result.Errors)
                .Where(f => f != null)
                .ToList();

            // A single error from any validator blocks the handler, and all errors are reported at
            // once.
            if (failures.Count != 0)
            {
                throw new ValidationException(failures);

            }
            return next();
        }
    }
}
