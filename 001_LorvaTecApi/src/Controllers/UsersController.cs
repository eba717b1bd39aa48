/*
 * Exposes user management over HTTP by turning each request into a command for the inherited
 * Mediator and mapping the handler's reply onto a status code. Handlers mostly answer with a
 * string, and a reply starting with "OK" becomes 200 while any other reply becomes 400.
 * CreateNewUser, ResetPassword and both update actions turn a thrown exception into 500, while
 * Login, DeleteUser and GetUsers let exceptions propagate. CreateSuperUSer builds a fixed command
 * and routes it through CreateNewUser, so it shares that mapping.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using LorvaTec.Application.Users.Commands;
using Microsoft.AspNetCore.Mvc;
using Models.Enums;

namespace LorvaTec.Api.Controllers
{
	[Route("api/[controller]")]
	[ApiController]
	public class UsersController : ApiController
	{
		[HttpPost]
		public async Task<ActionResult<string>> CreateNewUser(CreateNewUserCommand command)
		{
			try
			{
				string rslt = await Mediator.Send(command);
				// This is a prefix match, so a reply such as "OK: created" also counts as success;
				// a null reply would throw here and end up in the catch as 500.
				if (rslt.StartsWith("OK"))
					return Ok(rslt);
				else
					return BadRequest(rslt);
			}
			catch (Exception ex)
			{
				// The exception object itself is passed as the 500 response body.
				return StatusCode(500, ex);
			}
		}

		[HttpPost("Superuser")]
		public async Task<ActionResult<string>> CreateSuperUSer()
		{
			// Every listed right is granted, and the password is the UTF-8 bytes of a fixed string
			// encoded as Base64.
			CreateNewUserCommand command = new CreateNewUserCommand()
			{
				Id = 1,
				Username = "admin",
				Password = Convert.ToBase64String(Encoding.UTF8.GetBytes("ADMIN_PASSWORD_PLACEHOLDER")),
				MaxPasswordTryTime = 0,
				UserRights = new List<Models.Entities.UserRight>()
				{
					new Models.Entities.UserRight()
					{
						ID = UserRights.Users,
						Value = true
					},
					new Models.Entities.UserRight()
					{
						ID = UserRights.Suppliers,
						Value = true
					},
					new Models.Entities.UserRight()
					{
						ID = UserRights.Products,
						Value = true
					},
					new Models.Entities.UserRight()
					{
						ID = UserRights.Customers,
						Value = true
					},
					new Models.Entities.UserRight()
					{
						ID = UserRights.Archive,
						Value = true
					},
					new Models.Entities.UserRight()
					{
						ID = UserRights.Establishment,
						Value = true
					},
					new Models.Entities.UserRight()
					{
						ID = UserRights.SalesAgent,
						Value = true
					}
				}
			};
			return await CreateNewUser(command);
		}

		[HttpPut("{Id}")]
		public async Task<ActionResult<string>> ResetPassword([FromRoute] int Id)
		{
			try
			{
				string rslt = await Mediator.Send(new ResetUserPasswordCommand() { Id = Id });
				if (rslt.StartsWith("OK"))
					return Ok(rslt);
				else
					return BadRequest(rslt);
			}
			catch (Exception ex)
			{
				return StatusCode(500, ex);
			}
		}

		[HttpPut]
		public async Task<ActionResult<string>> UpdateNameAndPassword(UpdateNameAndPasswordCommand command)
		{
			try
			{
				string rslt = await Mediator.Send(command);
				// Unlike CreateNewUser and ResetPassword, success here returns an empty 200 and
				// drops the handler's reply.
				if (rslt.StartsWith("OK"))
					return Ok();
				else
					return BadRequest(rslt);
			}
			catch (Exception ex)
			{
				return StatusCode(500, ex);
			}
		}

		[HttpPut("Rights")]
		public async Task<ActionResult<string>> UpdateNameAndRights(UpdateNameAndRightsCommand command)
		{
			try
			{
				string rslt = await Mediator.Send(command);
				if (rslt.StartsWith("OK"))
					return Ok();
				else
					return BadRequest(rslt);
			}
			catch (Exception ex)
			{
				return StatusCode(500, ex);
			}
		}

		[HttpPost("Login")]
		public async Task<ActionResult<Models.Entities.User>> Login(LoginCommand command)
		{
			// A failed check returns 400 with no body; on success the user is fetched by
			// command.Id, and a missing user gives 404.
			string rslt = await Mediator.Send(command);
			if (rslt.StartsWith("OK"))
			{
				Models.Entities.User? user = await Mediator.Send(new GetUserByIdCommand() { Id = command.Id });
				if (user != null)
					return Ok(user);
				else
					return NotFound();
			}
			else
				return BadRequest();
		}

		[HttpDelete("{id}")]
		public async Task<ActionResult<string>> DeleteUser(int id)
		{
			// There is no catch here, so a handler exception propagates out of the action instead
			// of becoming 500.
			string rslt = await Mediator.Send(new DeleteUserByIdCommand() { Id = id });
			if (rslt.StartsWith("OK"))
				return Ok(rslt);
			else
				return BadRequest(rslt);
		}

		[HttpGet]
		public async Task<ActionResult<List<Models.Entities.User>>> GetUsers()
		{
			// Only a null list gives 404; an empty list is still returned as 200.
			List<Models.Entities.User>? rslt = await Mediator.Send(new GetUsersListCommand());
			if (rslt != null)
				return Ok(rslt);
			else
				return NotFound(null);
		}
	}
}
