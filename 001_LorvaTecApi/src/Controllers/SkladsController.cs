/*
 * Exposes the stock ("Sklad") HTTP endpoints under api/Sklads. Each action turns route, query or
 * body values into a command or query object, sends it through the Mediator inherited from
 * ApiController, and returns the handler's result as the response body. The controller keeps no
 * state between requests; it only maps routes to requests and outcomes to status codes. Some
 * actions catch every exception and answer 400 or 404, while others let exceptions reach the
 * framework's error handling. The Query action is the only one that shapes its own output,
 * building a JSON array string by hand from a DataTable.
 */
using LorvaTec.Application.Sklads.Commands;
using LorvaTec.Application.Sklads.Dto;
using LorvaTec.Application.Sklads.Queries;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace LorvaTec.Api.Controllers
{
    /// <summary>
    /// [controller] resolves to "Sklads", the class name without its Controller suffix.
    /// ApiController makes invalid model state return 400 automatically, so a non-numeric {days} or
    /// {Qty} segment never reaches the action body.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]

    public class SkladsController : ApiController
    {
        [HttpPost]
        public async Task<ActionResult<int>> Create(CreateSkladCommand command)
        {
            // Any exception from the handler becomes a 400 whose body is the message followed by
            // the stack trace. On success the handler's int is returned with 200.
            try { 
            int result = await Mediator.Send(command);

            return result;
            }
            catch (System.Exception ex)
            {
                return BadRequest(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Always answers 200 with true without calling Mediator, so it only shows that the app is
        /// routing requests.
        /// </summary>
        [HttpGet("Statu")]
        public ActionResult<bool> IsAPIReachable()
        {
            return Ok(true);
        }
        [HttpGet]
        public async Task<ActionResult<List<SkladDto>>> GetAll()
        {
            List<SkladDto> result = await Mediator.Send(new GetAllSkladsQuery());

            return result;
        }
        /// <summary>
        /// days is bound from the route, so GET api/Sklads/ExpiredDate/30 sends days = 30 to the
        /// query handler.
        /// </summary>
        [HttpGet("ExpiredDate/{days}")]
        public async Task<ActionResult<List<SkladDto>>> GetExpiredDateList(
         [FromRoute] int days)
        {
            List < SkladDto> result = await Mediator.Send(new GetExpiredDateList { days = days });
            return result;
        }
        [HttpGet("Shelves/{Qty}")]
        public async Task<ActionResult<List<WarningReportDto>>> GetShelvesRefillList([FromRoute] int Qty)
        {
            List<WarningReportDto> result = await Mediator.Send(new GetShelvesRefillListCommand { Qty = Qty });

            return result;
        }
        [HttpGet("Warehouse/{Warehouse}")]
        public async Task<ActionResult<List<WarningReportDto>>> GetReportByWarehouseName([FromRoute ]string Warehouse)
        {
            List<WarningReportDto> result = await Mediator.Send(new GetReportByWarehouseCommand { WarehouseName = Warehouse });

            return result;
        }
        [HttpGet("Valuation")]
        public async Task<ActionResult<string>> TotalValue()
        {
            string result = await Mediator.Send(new GetValuationCommand());

            return result;
        }
        [HttpGet("Nazov/{name}")]
        public async Task<ActionResult<List<Models.App.AvailableNazov>>> GetNazov([FromRoute] string name)
        {
            List < Models.App.AvailableNazov> result = await Mediator.Send(new GetNazovCommand { Name = name });

            return result;
        }
         /// <summary>
         /// Literal segments outrank parameters in routing, so GET api/Sklads/Element lands here
         /// rather than in Get with barcode "Element".
         /// </summary>
         [HttpGet("Element")]
        public async Task<ActionResult<List<Models.App.CashRegister.FoodCategory>>> GetElements()
        {
            List<Models.App.CashRegister.FoodCategory> result = await Mediator.Send(new GetDistinctElementsCommand());

            return result;
        }
        [HttpGet("Element/{name}")]
        public async Task<ActionResult<List<Models.App.AvailableElement>>> GetElement([FromRoute] string name)
        {
            List<Models.App.AvailableElement> result = await Mediator.Send(new GetElementCommand { Name = name });

            return result;
        }
        [HttpGet("newbarcode")]
        public async Task<ActionResult<string>> GetNewBarcode()
        {
            // Handler failures return 400 with only the message and no stack trace.
            try
            {
                string result = await Mediator.Send(new GetNewBarcodeQuery());

                return result;
            }
            catch (System.Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
        [HttpGet("Picture/{Picture}")]
        public async Task<ActionResult<string>> GetPicture([FromRoute]string Picture)
        {
            try
            {
                string result = await Mediator.Send(new GetPictureByPicNameQuery { PictureName = Picture});

                return result;
            }
            catch (System.Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
            /// <summary>
            /// Catches any single GET segment that no literal route above (Statu, Valuation,
            /// Warning, Negtive, BestSeller, newbarcode, Element) claims. A barcode spelled like
            /// one of those literals cannot be fetched through this action.
            /// </summary>
            [HttpGet("{barcode}")]
        public async Task<ActionResult<SkladDto>> Get([FromRoute] string barcode)
        {
            try
            {
                SkladDto result = await Mediator.Send(new GetSkladByBarcodeQuery { Barcode = barcode });

                return result;
            }
            catch (System.Exception ex)
            {
                // On failure the 404 body is a SkladDto whose Nazov holds the exception message
                // and Element the stack trace. Clients must check the status code before trusting
                // those fields.
                SkladDto sklad = new() { Nazov = ex.Message, Element = ex.StackTrace };
                return NotFound(sklad);
            }
        }
        [HttpGet("Warning")]
        public async Task<ActionResult<List<WarningReportDto>>> GetWarningReport()
        {
            try
            {
                // Warning and Negtive send the same command and differ only in IncludNegtive. Both
                // turn any exception into an empty 400.
                List<WarningReportDto> result = await Mediator.Send(new WarningStockCommand { IncludNegtive=false });

                return result;
            }
            catch (System.Exception)
            {
                return BadRequest();
            }
        }
        [HttpGet("Negtive")]
        public async Task<ActionResult<List<WarningReportDto>>> GetNegtiveReport()
        {
            try
            {
                List<WarningReportDto> result = await Mediator.Send(new WarningStockCommand { IncludNegtive = true });

                return result;
            }
            catch (System.Exception)
            {
                return BadRequest();
            }
        }
        [HttpGet("BestSeller")]
        public async Task<ActionResult<List<WarningReportDto>>> GetBestSellers()
        {
            try
            {
                List<WarningReportDto> result = await Mediator.Send(new GetBestSellersCommand());

                return result;
            }
            catch (System.Exception)
            {
                return BadRequest();
            }
        }
        [HttpGet("Codes/{query}")]
        public async Task<ActionResult<List<Models.App.AvailableCode>>> GetAvailableCodes([FromRoute] string query)
        {
            try
            {
                List<Models.App.AvailableCode> result = await Mediator.Send(new GetAvailableCodes { Code = query });

                // An empty list still returns 200; only an exception yields 400.
                return Ok(result);
            }
            catch (System.Exception)
            {
                return BadRequest();
            }
        }


        [HttpGet("Element/Sklad/{element}")]
        public async Task<ActionResult<List<SkladDto>>> GetSkaldByElemennt([FromRoute] string element)
        {
            try
            {
                List<SkladDto> result = await Mediator.Send(new GetSkladsByElementQuery { Element = element });

                return Ok(result);
            }
            catch (System.Exception)
            {
                return BadRequest();
            }
        }
        /// <summary>
        /// The body binds to a single string, so it must be a JSON string literal such as "ABC"
        /// including the quotes.
        /// </summary>
        [HttpPost("codes")]
        public async Task<ActionResult<List<SkladDto>>> GetSkladByCode([FromBody]string code)
        {
            try
            {
                List<SkladDto> result = await Mediator.Send(new GetSkladByCodeQuery { Code = code });
                // A null result makes result?.Count null, and null > 0 is false. So both null and
                // an empty list answer 404 rather than 200 with [].
                if (result?.Count > 0)
                {
                    return Ok(result);
                }
                else
                {
                    return NotFound();
                }
             }
            catch (System.Exception)
            {
                return BadRequest();
            }
        }



          [HttpPost("Query")]
        public async Task<ActionResult<string>> GetSkladQuery(
            [FromBody] GetAdvancedQueryBySQL getAdvancedQueryBySQL)
        {
            try
            {
                // The posted command object is sent as is, and its handler returns a DataTable
                // rather than DTOs.
                System.Data.DataTable result = await Mediator.Send(getAdvancedQueryBySQL);
                if (result?.Rows.Count > 0)
                {
                    // Merge copies the table into a new DataSet, so Tables[0] below is that table;
                    // ds is never null at this point.
                    System.Data.DataSet ds = new ();
                    ds.Merge(result);
                    System.Text.StringBuilder sb =new();
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        sb.Append("[");
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sb.Append("{");
                            // Every column except the last takes the first branch and gets a
                            // trailing comma. The last column is always written as a quoted
                            // string, whatever its type.
                            for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
                            {if (j < ds.Tables[0].Columns.Count - 1)
                                {
                                    // Only decimal, float and int values are written unquoted,
                                    // formatted with the invariant culture so 3.5 stays 3.5 and
                                    // not 3,5, and DBNull becomes null. Other types, such as
                                    // double or DateTime, go through ToString, so a DBNull there
                                    // becomes "".
                                    if (ds.Tables[0].Columns[j].DataType == typeof(decimal) ||
                                        ds.Tables[0].Columns[j].DataType == typeof(float) ||
                                        ds.Tables[0].Columns[j].DataType == typeof(int)){
                                        sb.Append("\"" + ds.Tables[0].Columns[j].ColumnName + "\":" + (ds.Tables[0].Rows[i][j] is System.DBNull ? "null" : System.Convert.ToString(ds.Tables[0].Rows[i][j], System.Globalization.CultureInfo.InvariantCulture)) + ",");

                                    }
                                    else
                                    {
                                        sb.Append("\"" + ds.Tables[0].Columns[j].ColumnName + "\":" + System.Text.Json.JsonSerializer.Serialize(ds.Tables[0].Rows[i][j].ToString()) + ",");

                                    }
                                }
                                else if (j == ds.Tables[0].Columns.Count - 1)
                                {
                                    // For a table with columns Id (int) and Qty (int) and one row
                                    // (1, 2), this gives {"Id":1,"Qty":"2"}, because the last
                                    // column bypasses the numeric branch.
                                    sb.Append("\"" + ds.Tables[0].Columns[j].ColumnName + "\":" + System.Text.Json.JsonSerializer.Serialize(ds.Tables[0].Rows[i][j].ToString()));

                                }
                            }
                            // Objects are joined by commas except after the last row, producing
                            // [{...},{...}].
                            if (i == ds.Tables[0].Rows.Count - 1)
                            {
                                sb.Append("}");
                            }
                            else
                            {
                                sb.Append("},");
                            }
                        }
                        sb.Append("]");
                        return Ok(sb.ToString());
                    }

                }
                // Reached when the handler returns null or a table with no rows.
                return NotFound();
            } catch (System.Exception)
            {
                return BadRequest();
            }
        }


        [HttpPut]
        public async Task<ActionResult<int>> Update(UpdateSkladCommand command)
        {
            // No catch here, so handler exceptions propagate to the framework instead of becoming
            // a 400.
            int result = await Mediator.Send(command);
            return result;
        }
        [HttpPut("warehouse")]
        public async Task<ActionResult<int>> UpdateWareHouseOptions(UpdateWareHouseOptionsCommand command)
        {
            try { 
            int result = await Mediator.Send(command);
            return result;
            }
            catch (System.Exception)
            {
                // Failures return 400 with the body 0, matching the int result type; the exception
                // itself is discarded.
                return BadRequest(0);
            }
        }
        [HttpPut("Photo")]
        public async Task<ActionResult<int>> UPdatePhoto(UpdatePhotoCommand command)
        {
            try
            {
                int result = await Mediator.Send(command);
                return result;
            }
            catch (System.Exception )
            {
                return BadRequest(0);
            }
        }
        /// <summary>
        /// Literal PUT routes (warehouse, Photo, OnShelf, newarrival, expiry, Allocate) take
        /// precedence over {barcode}. surplus has no source attribute, so it comes from the query
        /// string, e.g. PUT api/Sklads/123?surplus=2.5.
        /// </summary>
        [HttpPut("{barcode}")]
        public async Task<ActionResult<int>> UpdateSurplus(string barcode, float surplus)
        {
            int result = await Mediator.Send(new UpdateSkladSurplusCommand { Barcode = barcode, Surplus = surplus });

            return result;
        }
        [HttpPut("OnShelf")]
        public async Task<ActionResult<int>> UpdateOnShelf(UpdateOnShelfCommand command)
        {
            int result = await Mediator.Send(command);
            return result;
        }
        [HttpPut("newarrival")]
        public async Task<ActionResult<string>> NewArrival([FromBody]NewArrivalCommand newArrivalCommand)
        {
              // The handler's string is returned with 200 whatever it contains; unlike Allocate,
              // no text is treated as an error.
              string result = await Mediator.Send(newArrivalCommand);

            return result;
        }
        [HttpPut("expiry")]
        public async Task<ActionResult<string>> UpdateExpiryDate([FromBody]UpdateExpiredDateCommand cmd)
        {
            string result = await Mediator.Send(cmd);
            return result;
        }
        [HttpPut("Allocate")]
        public async Task<ActionResult<string>> Allocate([FromBody]SaveAllocateResultCommand saveAllocateResultCommand)
        {
            string result = await Mediator.Send(saveAllocateResultCommand);
            // An empty or whitespace result means success and returns 200 with no body. Any other
            // text is returned as the 400 body.
            if(string.IsNullOrWhiteSpace(result)) 
                return Ok();
            else
                return BadRequest(result);
        }
        [HttpDelete]
        public async Task<ActionResult<int>> Delete(string barcode)
        {
            // barcode has no route template, so it binds from the query string, e.g. DELETE
            // api/Sklads?barcode=123. A missing value reaches the command as null.
            int result = await Mediator.Send(new DeleteSkladCommand { Barcode = barcode});
            return result;
        }
    }
}
