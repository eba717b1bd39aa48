/*
 * Licence information endpoints: each GET sends a parameterless command through the mediator and
 * returns its value with 200. The PUT forwards the body command to set the last query time and
 * returns 200 only when the reply starts with "OK", otherwise 400.
 */
using Microsoft.AspNetCore.Mvc;
using LorvaTec.Application.Licence;
using LorvaTec.Application.Licence.Commands;

namespace LorvaTec.Api.Controllers;
[Route("api/[controller]")]
[ApiController]
public class LicenceIdController : ApiController {
	[HttpGet]
	public async Task<ActionResult<string>> ID() {
		string result = await Mediator.Send(new GetUserIdCommand());
		return Ok(result);
	}

	[HttpGet("user")]
	public async Task<ActionResult<string>> UserName() {
		string result = await Mediator.Send(new GetUserNameCommand());
		return Ok(result);
	}

	[HttpGet("lastquery")]
	public async Task<ActionResult<DateTime>> LastQueryAt() {
		var result = await Mediator.Send(new GetLastQueryAtCommand());
		return Ok(result);
	}

	[HttpPut("lastquery")]
	public async Task<ActionResult<string>> SetLastQueryAt([FromBody] SetLastQueryAtCommand command) {
	#pragma warning disable CS8602
        string result =  await Mediator.Send(command);
		#pragma warning restore CS8602
        if(result.StartsWith("OK"))return Ok(result);
		return BadRequest(result);
	}
	/// <summary>
	/// ASP.NET Core matches literal route segments such as "Enddate" case-insensitively.
	/// </summary>
	[HttpGet("Enddate")]
	public async Task<ActionResult<DateTime>> EndDate() {
		var result = await Mediator.Send(new GetEndDateCommand());
		return Ok(result);
	}
}
