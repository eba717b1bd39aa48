/*
 * Base for controllers: lazily resolves the mediator from request services once per controller
 * instance.
 */
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace LorvaTec.Api.Controllers;
[Route("api/[controller]")]
[ApiController]
public class ApiController : ControllerBase
{
private IMediator _mediator = null!;

protected IMediator Mediator => _mediator ??= HttpContext.RequestServices.GetService<IMediator>()!;
}
