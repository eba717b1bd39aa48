/*
 * Exposes one GET endpoint that sends a query through the mediator and returns the VAT number
 * list, or 404 when the handler returns null.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using LorvaTec.Application.Customer.Commands;

namespace LorvaTec.Api.Controllers;
[Route("api/[controller]")]
[ApiController]
public class CustomerController : ApiController
{
	[HttpGet]
	public async Task<ActionResult<List<string>>> GetExistVatNumbers() {
		List<string> result;
		var query = new GetExistVatNumbersCommand();
		#pragma warning disable CS8614
        result = await Mediator.Send(query);
		#pragma warning restore CS8614
        if(result is not null){
			return Ok(result);
		}
		// Reached only when the handler returned null.
		return NotFound(result);
	}
}
