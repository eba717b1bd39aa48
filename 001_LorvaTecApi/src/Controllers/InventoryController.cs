/*
 * Inventory endpoints forward commands to the mediator and map the handler's reply to an HTTP
 * result: string replies starting with "OK" give 200 and anything else gives 400. The excel
 * endpoint fetches every record and merges rows that share a barcode by summing Actual. It then
 * writes a spreadsheet with localized headers, one row per merged item and a final difference
 * column, and returns it as a file download.
 */
using Microsoft.AspNetCore.Mvc;
using LorvaTec.Application.Inventory.Commands;
using Models;
using Models.Entities;
using ClosedXML.Excel;
namespace LorvaTec.Api.Controllers;
[Route("api/[controller]")]
[ApiController]
public class InventoryController : ApiController
{
	[HttpPost]
	public async Task<ActionResult<string>> InsertOneRecord([FromBody] InsertOneRecordCommand command) {
        string result = await Mediator.Send(command);
		if (result.StartsWith("OK")) {
			return Ok(result);
		}
		return BadRequest(result);
	}

	[HttpDelete]
	public async Task<ActionResult<string>> Clear() {
		var result = await Mediator.Send(new ClearCommand());
		if (result.StartsWith("OK")) {
			return Ok(result);
		}
		return BadRequest(result);
	}

	[HttpDelete("{id}")]
	public async Task<ActionResult<string>> RemoveLastOne(int id, string barcode) {
		// The id comes from the route; the barcode comes from the query string.
		string result = await Mediator.Send(new RemoveLastOneCommand { Id = id, Barcode = barcode });
		if (result.StartsWith("OK")) {
			return Ok(result);
		}
		return BadRequest(result);
	}

	[HttpGet]
	public async Task<ActionResult<List<Models.Entities.Inventory>>> Getall() {
		// A null list is answered with 400 here, while the excel endpoint answers it with 404.
		List<Models.Entities.Inventory>? result = await Mediator.Send(new GetAllCommand());
		if (result is not null ) {
			return Ok(result);
		}
		return BadRequest(result);
	}
	
	[HttpGet("excel")]
	public async Task<ActionResult<object>> Excel() {
		List<Models.Entities.Inventory>? result = await Mediator.Send(new GetAllCommand());
		if (result is not null ) {
			var merged=new List<Models.Entities.Inventory>();
			foreach(var item in result){
				// Merged entries are the same objects as in result, so Actual is summed onto the
				// first record with that barcode, and its Surplus and other fields are kept. For
				// example, two records with barcode A and Actual 2 and 3 become one row with
				// Actual 5.
				var first=merged.Where(n=>n.Barcode==item.Barcode).FirstOrDefault();
				if(first!=null){
					first.Actual+=item.Actual;
				}
				else{
					merged.Add(item);
				}
			}
			try 
			{
				string excelContentType = @"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
				string excelFileName = @"report.xlsx";
				var workbook = new XLWorkbook();
				var ws = workbook.Worksheets.Add("Sheet1");
				int currentRow = 0;
				// Row 1 holds the headers, so item n is written to sheet row n+1.
				foreach (var item in merged)
				{
					currentRow++;
					if (currentRow == 1)
					{
						//Headers 
						int i = 0;
						// Headers follow the first item's reflected property order, and the value
						// loop below uses the same order, so the columns line up.
						foreach (var prop in item.GetType().GetProperties())
						{
							i++;
							string headerName=string.Empty;
							switch(prop.Name.ToLower()){
								case "id":
									headerName="序号";
									break;
								case "nazov":
									headerName="品名";
									break;
								case "cena":
									headerName="单价";
									break;
								case "surplus":
									headerName="账记";
									break;
								case "kod":
									headerName="货号";
									break;
								case "barcode":
									headerName="条码";
									break;
								case "actual":
									headerName="实点";
									break;
								default:
									headerName=prop.Name;
									break;
							}
							ws.Cell(currentRow, i).Value = headerName;
						}
						// The difference header goes one column past the last property.
						i++;
						ws.Cell(currentRow, i).Value = "差值";
					}
					int j = 0;
					//Values
					foreach (var prop in item.GetType().GetProperties())
					{
						j++;
						//Write value
						ws.Cell(currentRow + 1, j).Value = prop.GetValue(item);
						//Modify type
						var propName = prop.Name.ToLower();
						// Only these four columns are typed as numbers; every other property is
						// stored as text.
						if (propName == "id" || propName == "cena" || propName == "surplus" || propName == "actual")
						{
							ws.Cell(currentRow + 1, j).SetDataType(XLDataType.Number);
						}
						else
						{
							ws.Cell(currentRow + 1, j).SetDataType(XLDataType.Text);
						}
					}
					j++;
					// Actual minus Surplus, computed after merging; for example, Actual 5 and
					// Surplus 7 give -2.
					ws.Cell(currentRow + 1, j).Value = item.Actual-item.Surplus;
					ws.Cell(currentRow + 1, j).SetDataType(XLDataType.Number);
				}

				using (var memoryStream = new MemoryStream())
				{
					workbook.SaveAs(memoryStream);
					var excelAsByteArray = memoryStream.ToArray();
					
					return File(excelAsByteArray, excelContentType, excelFileName);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				// Any failure while building or saving the workbook is printed to the console and
				// answered with an empty 400.
				return BadRequest();
			}
		}
		return NotFound(null);
	}
}
