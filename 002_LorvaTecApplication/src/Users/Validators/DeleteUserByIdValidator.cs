/*
 * Flags a DeleteUserByIdCommand whose Id is zero, which it is when the caller never sets it.
 */
using FluentValidation;
using LorvaTec.Application.Users.Commands;

namespace LorvaTec.Application.Users.Validators
{
    public class DeleteUserByIdValidator:AbstractValidator<DeleteUserByIdCommand>
    {
        public DeleteUserByIdValidator()
        {
            RuleFor(t => t.Id)
              .NotEqual(0).WithMessage("Id is required!");
       
        }
    }
} 
