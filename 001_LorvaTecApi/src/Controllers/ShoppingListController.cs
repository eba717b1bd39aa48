/*
 * Exposes HTTP endpoints for shopping-list documents, and each one forwards a command or query
 * through Mediator and turns the reply into a status code. Most write endpoints treat a string
 * reply starting with "OK" as success and any other reply as a bad request. The PDF endpoint reads
 * a document's lines and converts their prices to net amounts with the configured VAT rate. It
 * then fills a DataTable for an RDLC delivery-note layout, marks the document printed, can send a
 * MinusSurplusCommand for each line, and returns the rendered PDF. The Pdf configuration section
 * sets the VAT rate, the inventory switch, the owner tag, the country layout and an optional
 * folder for saved copies.
 */
using GreeceEInvoice.Models.Entities;
using GreeceEInvoice.Models.Extensions;
using LorvaTec.Application.Shops.Commands;
using LorvaTec.Application.Shops.Dtos;
using LorvaTec.Application.Shops.Queries;
using LorvaTec.Application.Sklads.Commands;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Reporting.NETCore;
using Models.Entities;
using System;
using System.Data;
using System.IO;
using System.Runtime.ExceptionServices;

namespace LorvaTec.Api.Controllers
{
    [Route("api/[controller]")]
    public class ShoppingListController : ApiController
    {
        /// <summary>
        /// Supplies WebRootPath, under which the Reports folder holding the .rdlc layouts is looked
        /// up.
        /// </summary>
        private readonly IWebHostEnvironment webHostEnvironment;
        /// <summary>
        /// Read for the Pdf:VatRate, Pdf:Inventory, Pdf:Owner, Pdf:Country and Pdf:Path settings
        /// used by the PDF endpoint.
        /// </summary>
        private readonly IConfiguration configuration;

        public ShoppingListController(IWebHostEnvironment webHostEnvironment, IConfiguration configuration)
        {
            this.webHostEnvironment = webHostEnvironment;
            this.configuration = configuration;
        }
        /// <summary>
        /// The Printed query flag is passed on as OnlyPrinted; a null reply becomes 400 with an
        /// empty list.
        /// </summary>
        [HttpGet()]
        public async Task<ActionResult<List<ShopSummaryDto>>> GetAll([FromQuery] bool Printed=false)
        {
            var result = await Mediator.Send(new GetAllSummariesCommand() { OnlyPrinted =Printed });
            return result != null ? Ok(result) : BadRequest(new List<ShopSummaryDto>());
        }

        /// <summary>
        /// The route segment is the literal text "id", so the id parameter is bound from the query
        /// string.
        /// </summary>
        [HttpGet("id")]
        public async Task<ActionResult<List<ShoppingListDto>>> GetList(int id)
        {
            var result = await Mediator.Send(new GetOneShoppingListCommand() { DocumentId = id });
            return result != null ? Ok(result) : BadRequest(new ShoppingListDto());
        }
        [HttpGet("pdf")]
        public async Task<IActionResult> GetPDfReport(int id)
        { 
            var results = await Mediator.Send(new GetOneShoppingListCommand() { DocumentId = id });
            // Unprinted and printed summaries are fetched only to find the one for this document.
            var summaries = (await Mediator.Send(new GetAllSummariesCommand())).Concat(await Mediator.Send(new GetAllSummariesCommand() { OnlyPrinted = true }));
            // These column names and types are the schema of the DataSet1 source given to the
            // report; values assigned below are converted to the column types when set, so DPH
            // turns the configured rate string into a Single.
            var dataSource = new DataTable();
            dataSource.Columns.Add("barcode", System.Type.GetType("System.String"));
            dataSource.Columns.Add("cenapozlava", System.Type.GetType("System.Decimal"));
            dataSource.Columns.Add("DateAndTime", System.Type.GetType("System.DateTime"));
            dataSource.Columns.Add("discount", System.Type.GetType("System.Decimal"));
            dataSource.Columns.Add("DPH", System.Type.GetType("System.Single"));
            dataSource.Columns.Add("DUC", System.Type.GetType("System.String"));
            dataSource.Columns.Add("ID", typeof(Int32));
            dataSource.Columns.Add("kod", System.Type.GetType("System.String"));
            dataSource.Columns.Add("mnozstvo", typeof(Single));
            dataSource.Columns.Add("nazov", System.Type.GetType("System.String"));
            dataSource.Columns.Add("pcena", typeof(decimal));
            dataSource.Columns.Add("Dan", typeof(decimal));
            dataSource.Columns.Add("postag", System.Type.GetType("System.String"));
            dataSource.Columns.Add("QuantityConvert", System.Type.GetType("System.String"));
            dataSource.Columns.Add("rabat", typeof(byte));
            dataSource.Columns.Add("statu", System.Type.GetType("System.String"));
            dataSource.Columns.Add("Suma", typeof(decimal));
            dataSource.Columns.Add("vipcard", System.Type.GetType("System.String"));

            foreach (var shops in results)
            {
                // Removes VAT from gross prices in place, so after this loop the DTOs in results
                // hold net prices: with a rate of 24, 12.40 / 124 * 100 = 10.00. A missing rate
                // key converts to 0 and leaves prices unchanged.
                shops.PriceBeforeDiscount = shops.PriceBeforeDiscount / (100 + Convert.ToDecimal(configuration["Pdf:VatRate"])) * 100;
                shops.PriceAfterDiscount = shops.PriceAfterDiscount / (100 + Convert.ToDecimal(configuration["Pdf:VatRate"])) * 100;
                // Both totals use net prices times quantity: before 10.00, after 8.00 and quantity
                // 3 give discount 6.00 and Suma 24.00.
                var discount = (shops.PriceBeforeDiscount - shops.PriceAfterDiscount)* (decimal)shops.Quantity; 
                var Suma = shops.PriceAfterDiscount * (decimal)shops.Quantity;
                // PriceOriginal is made net the same way, so it compares with the net Suma.
                var OriginalPriceWithoutVat = shops.PriceOriginal / (100 + Convert.ToDecimal(configuration["Pdf:VatRate"])) * 100 * (decimal)shops.Quantity;
                var dataRow = dataSource.NewRow();

                dataRow["barcode"] = shops.Barcode;
                dataRow["cenapozlava"] = shops.PriceAfterDiscount;
                dataRow["DateAndTime"] = shops.DateCreate;
                dataRow["discount"] = discount;
                dataRow["DPH"] = configuration["Pdf:VatRate"];
                dataRow["DUC"] = "";
                dataRow["ID"] = shops.Id;
                // The product code is left blank when it repeats the barcode or is "0", so it is
                // printed only when it adds information.
                dataRow["kod"] = shops.ProductCode == shops.Barcode ? "" : shops.ProductCode == "0" ? "" : shops.ProductCode;
                dataRow["mnozstvo"] = shops.Quantity;
                dataRow["nazov"] = shops.ProductName;
                dataRow["pcena"] = shops.PriceBeforeDiscount;
                dataRow["Dan"] = 0;
                dataRow["postag"] = "";
                dataRow["QuantityConvert"] = "";
                // Continuing the example with a net original price of 10.00,
                // OriginalPriceWithoutVat is 30.00 and rabat is (30 - 24) / 30 * 100 = 20.
                try
                {
                    // The discount is a whole percent stored into a byte column, so the value is
                    // rounded when the row is set; a zero original total yields 0 rather than a
                    // division by zero.
                    dataRow["rabat"] = (OriginalPriceWithoutVat != 0) ? (OriginalPriceWithoutVat-Suma) / OriginalPriceWithoutVat * 100 : 0 ;
                } catch (Exception)
                {
                    // A value the byte column cannot hold, such as a sale above the original
                    // price, falls back to no discount instead of aborting the report.
                    dataRow["rabat"] = 0 ;
                }
             
                dataRow["statu"] = "";
                dataRow["Suma"] = Suma;
                dataRow["vipcard"] = "";
               
                dataSource.Rows.Add(dataRow);
            }
            // A document that is not among the summaries is not found, and nothing is marked.
            var Summary = summaries.Where(x=> x.DocumentId == id).FirstOrDefault(); 
            if (Summary == null)
                return NotFound();

            // The document is marked printed before any stock command is sent and before the
            // report is rendered.
            string markResult = await Mediator.Send(new MarkAsPrintedCommand() { DocumentId=id});

            // Only an "OK"-prefixed answer produces a PDF; any other answer is a bad request.
            if (markResult.StartsWith("OK"))
            {
                 // Pdf:Inventory must hold "true" or "false" in any letter case; bool.Parse throws
                 // on a missing key or any other text.
                 bool inv =  bool.Parse(configuration["Pdf:Inventory"]);
                if (inv)
                    foreach (var shops in results)
                    {
                      // Only each line's barcode and quantity are sent here, so the net prices
                      // written into the DTOs above do not affect this command.
                      await Mediator.Send(new MinusSurplusCommand() { Barcode=shops.Barcode, Quantity= shops.Quantity });
                    }

                // Every value is a string because each one becomes a ReportParameter. FirmTag
                // comes from the matched summary's ByUser, and PrintDate uses the server's local
                // time in its current culture format.
                var Params = new DeliveryNoteParameters() {
                    Byuser = "手机版",
                    DodaciListID = id.ToString(),
                    FileID = id.ToString(),
                    FirmTag = Summary.ByUser,
                    OwnerTag = configuration["Pdf:Owner"].ToString(),
                    PokladnaNickName = "Phone",
                    PrintDate = DateTime.Now.ToString(),
                    ShowPicture = false.ToString() };

                List<ReportParameter> reportParameters = new List<ReportParameter>();
                // Each key and value produced from Params becomes one report parameter, applied to
                // the layout by SetParameters below.
                foreach (KeyValuePair<string, string> item in Params.toDictionary<DeliveryNoteParameters>())
                {
                    reportParameters.Add(new ReportParameter(item.Key, item.Value));
                }

                string CountrySpecific;

                // Only "Slovakia" or "Slovak Republic" selects the Sk layout; any other value,
                // including a missing key, selects Gr.
                switch (configuration["Pdf:Country"])
                {
                    case "Slovakia":
                    case "Slovak Republic":
                        CountrySpecific = "Sk";
                        break;
                    default:
                        CountrySpecific = "Gr";
                        break;
                }
                  // The path resolves, for example, to <web root>/Reports/DeliveryNoteSk.rdlc.
                  var reportPath = Path.Combine(webHostEnvironment.WebRootPath, "Reports", "DeliveryNote" + CountrySpecific + ".rdlc");

                LocalReport localReport = new LocalReport
                {
                    ReportPath = reportPath,
                    EnableExternalImages = true
                };
                // The name "DataSet1" ties this table to the dataset the layout reads its rows
                // from.
                localReport.DataSources.Add(new ReportDataSource("DataSet1", dataSource));
                localReport.SetParameters(reportParameters);   
                byte[] reportBytes = localReport.Render("pdf");
                // A copy is saved only when the configured folder already exists; each copy gets a
                // new GUID file name, so earlier copies are never overwritten.
                DirectoryInfo dataFiles = new DirectoryInfo(configuration["Pdf:Path"]);
                if (dataFiles.Exists)
                {
                    using (var fs = new FileStream(Path.Combine(configuration["Pdf:Path"], Guid.NewGuid().ToString("D") + ".pdf"), FileMode.Create))
                    {
                        fs.Write(reportBytes, 0, reportBytes.Length);
                    }
                }
                // The same bytes are returned to the caller whether or not a copy was saved;
                // FileStreamResult disposes the stream after writing the response.
                var stream = new MemoryStream(reportBytes)
                {
                    Position = 0
                };

                // The download name is fixed for every document.
                string contentType = "application/pdf";
                
                return new FileStreamResult(stream, contentType) { FileDownloadName = "FileasStream.pdf" };
            }
            // The reply of the mark command is passed back unchanged as the error body.
            return BadRequest(markResult);
        }

        /// <summary>
        /// Creates a document from the body command; a reply without an "OK" prefix gives 400, and
        /// a thrown exception gives a validation problem carrying its message.
        /// </summary>
        [HttpPost()]
        public async Task<ActionResult<string>> AddNew([FromBody] AddNewCommand command)
        {
            try
            {
                var result = await Mediator.Send(command);
                return result.StartsWith("OK")? Ok(result) : BadRequest(result);
            }
            catch (Exception ex)
            {
            return   ValidationProblem(ex.Message);
            }
        }
        /// <summary>
        /// Only the body command reaches the handler, because no parameter is bound to the
        /// documentid route segment.
        /// </summary>
        [HttpPost("{documentid}")]
        public async Task<ActionResult<string>> InserOneTovar( [FromBody] AddOneProductCommand command)
        {
            try
            {
                var result = await Mediator.Send(command);
                return result.StartsWith("OK") ? Ok(result) : BadRequest(result);
            }
            catch (Exception ex)
            {
               return ValidationProblem(ex.Message);
            }
        }
        /// <summary>
        /// Follows the same OK-prefix and exception handling as AddNew, for an update of one line.
        /// </summary>
        [HttpPut()]
        public async Task<ActionResult<string>> Update([FromBody] UpdateOneCommand command )
        {
            try
            {
                var result = await Mediator.Send(command);
                return result.StartsWith("OK") ? Ok(result) : BadRequest(result);
            }
            catch (Exception ex)
            {
               return ValidationProblem(ex.Message);
            }
        }
        /// <summary>
        /// The command is bound from query-string values, and its boolean reply selects 200 or 400
        /// with that value as the body.
        /// </summary>
        [HttpPut("NickName")]
        public async Task<ActionResult<bool>> UpdateNickName ([FromQuery] UpdateNickNameCommand command) 
        {
            try
            {
                var result = await Mediator.Send(command);
                return result ? Ok(result) : BadRequest(result);
            }
            catch (Exception ex)
            {
                // Unlike the other write endpoints, an exception here returns a plain 400 with the
                // message rather than a validation problem.
                return BadRequest(ex.Message);
            }
        }
        /// <summary>
        /// Both ids come from the route; with no try block here, an exception from the handler is
        /// not turned into a response by this method.
        /// </summary>
        [HttpDelete("{DocumentId}/{Id}")]
        public async Task<ActionResult<string>> DeleteOne([FromRoute]int DocumentId, [FromRoute] int Id )
        {
            var result = await Mediator.Send(new DeleteOneProductCommand() { DocumentId=DocumentId, Id=Id });
            return result.StartsWith("OK") ? Ok(result) : BadRequest(result);
        }

        /// <summary>
        /// Deletes a whole document by its id and maps the string reply by its "OK" prefix.
        /// </summary>
        [HttpDelete("{DocumentId}")]
        public async Task<ActionResult<string>> Delete([FromRoute] int DocumentId)
        {
            var result = await Mediator.Send(new DeleteOneDocumentCommand() { DocumentId = DocumentId });
            return result.StartsWith("OK") ? Ok(result) : BadRequest(result);
        }

        /// <summary>
        /// The route is the literal segment "Printed", while the Printed flag itself comes from the
        /// query string and defaults to true when omitted.
        /// </summary>
        [HttpDelete("Printed")]
        public async Task<ActionResult<string>> DeleteAll([FromQuery] bool Printed = true)
        {
            var result = await Mediator.Send(new DeleteAllDocumentCommand() { Printed = Printed});
            return result.StartsWith("OK") ? Ok(result) : BadRequest(result);
        }
    }
}
