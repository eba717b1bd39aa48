/*
 * FluentValidation rules for GetExpiredDateList that accept only 7, 15 or 30 as the days value.
 */
using FluentValidation;
using LorvaTec.Application.Sklads.Queries;

namespace LorvaTec.Application.Sklads.Validators
{
    public class GetExpiredDateListValidator : AbstractValidator<GetExpiredDateList>
    {
        public GetExpiredDateListValidator()
        {
            RuleFor(t => t.days).Must(t =>
            {
                // For example, days 14 falls to default and fails with the message below, while 15
                // passes.
                switch (t)
                {
                    case 7:
                    case 15:
                    case 30:
                        return true;

                    default:
                        return false;
                }
            }).WithMessage("Days only accept 7,15 or 30");
        }
    }
}
