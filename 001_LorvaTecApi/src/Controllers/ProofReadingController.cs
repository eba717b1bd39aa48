/*
 * Exposes the proofreading HTTP endpoints, and each action builds a command or query, sends it
 * through the inherited Mediator and turns the reply into a status code. Write handlers reply with
 * a string, and a reply starting with "OK" becomes 200 while anything else becomes 400. Read
 * handlers return objects, where null maps to 400 and an empty list to 404. The Excel action
 * reuses the single-summary query and renders its Items into an in-memory spreadsheet download.
 */
using LorvaTec.Application.ProofReadings.Commands;
using Microsoft.AspNetCore.Mvc;
using Models.Entities;

namespace LorvaTec.Api.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ProofReadingController : ApiController
    {


        /// <summary>
        /// Creates a proofreading from the request body, and the handler's text reply is echoed in
        /// either the 200 or the 400 body so callers see the handler's message.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> CreateNewProofReading([FromBody] CreateOneProofCommand command)
        {
            var res = await Mediator.Send(command);
            if (res.StartsWith("OK"))
                return Ok(res);

            return BadRequest(res);
        }



        /// <summary>
        /// 添加一条记录
        /// </summary>
        [HttpPost("{Id}")]
        public async Task<ActionResult<string>> InsertOneRecord([FromBody] InsertOneProductCommand command)
        {
            // The Id route segment is not bound to any parameter here, so only the body command
            // reaches the handler.
            var res = await Mediator.Send(command);

            if (res.StartsWith("OK")) 
                return Ok(res);

            return BadRequest(res);
        }


        /// <summary>
        /// Returns 400 when the handler yields null, 404 when it yields an empty list, and 200 with
        /// the list otherwise.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult<List<ProofReadingSummary>>> GetAll()
        {
            var res = await Mediator.Send(new GetAllSummaryCommand());

            if (res != null)
            {
                if (res.Count == 0)
                    return NotFound();

                return Ok(res);
            }

            return BadRequest();

        }

        [HttpGet("{Id}")]
        public async Task<ActionResult<ProofReadingSummary>> GetOneProofReading([FromRoute] int Id)
        {
            var res = await Mediator.Send(new GetOneProofReadingByIdCommand {Id=Id });
            // A missing summary yields 400 here, not 404.
            if (res != null)
                return Ok(res);

            return BadRequest();
        }

        [HttpGet("Detail/{barcode}")]
        public async Task<ActionResult<ProofReading>> GetDetail([FromRoute] string barcode)
        {
            // Any exception from the handler is caught and its message is sent back as a 400 body
            // instead of propagating as a 500.
            try
            {
                var res = await Mediator.Send(new GetDetailByBarcodeCommand { barcode = barcode });
                return Ok(res);
            }
            catch (Exception ex)
            {

                return BadRequest(ex.Message);
            }
         
            
            
        }



        /// <summary>
        /// 更改接收数量
        /// </summary>
        [HttpPut]
        public async Task<ActionResult<string>> UpdateOneSummary([FromBody] UpdateOneSummaryCommand command)
        {
            // Unlike the create action, a non-"OK" reply here returns 400 with no body. A thrown
            // exception becomes a validation problem response whose detail is the exception
            // message.
            try
            {
                var res = await Mediator.Send(command);

                if (res.StartsWith("OK"))
                    return Ok(res);

                return BadRequest();
            }
            catch (Exception ex)
            {

                return ValidationProblem(ex.Message);
            }
            
        }

        [HttpPut("{id}")]
        public async Task<ActionResult<string>> UpdateDetail([FromBody] UpdateDetailCommand command)
        {
            // As with the insert action, the id route segment is not bound, and the target comes
            // from the body command.
            var res = await Mediator.Send(command);

            if (res.StartsWith("OK"))
                return Ok(res);

            return BadRequest(res);
        }

        [HttpDelete("{proofId}/{Id}")]
        public async Task<ActionResult<string>> DeleteOneDetail([FromRoute] int proofId, [FromRoute] int Id)
        {
            try
            {
                // Both route values are copied into the command, so the detail row is addressed by
                // its parent proofreading plus its own Id.
                var res = await Mediator.Send(new DeleteDetailOneRecordCommand { ProofId = proofId, Id = Id });

                if (res.StartsWith("OK"))
                    return Ok(res);

                return BadRequest(res);
            }

            catch (Exception ex)
            {
                return ValidationProblem(ex.Message);
            }

           

        }
        
        [HttpDelete("{proofId}")]
        public async Task<ActionResult<string>> DeleteOne([FromRoute] int proofId)
        {
            try
            {
                // Deletes a whole proofreading by id, and it handles failures the same way as the
                // summary update: a bare 400 for a non-"OK" reply and a validation problem for an
                // exception.
                var res = await Mediator.Send(new DeleteSummaryCommand { ProofId = proofId });

                if (res.StartsWith("OK"))
                    return Ok(res);

                return BadRequest();
            }

            catch (Exception ex)
            {
                return ValidationProblem(ex.Message);
            }
        }

        [HttpGet("excel/{proofId}")]
        public async Task<ActionResult<object>> Excel([FromRoute] int proofId)
        {
            

            // Looks the proofreading up with the same query as GetOneProofReading, so the export
            // contains exactly that summary's Items. A null result falls through to the 404 at the
            // end.
            var res = await Mediator.Send(new GetOneProofReadingByIdCommand { Id = proofId });


            if (res != null)
            {
                try
                {
                    var contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // The name joins ProofId and WareHouseName with no separator; for example, id
                    // 7 in warehouse "A" gives "ProofReading_7A.xlsx".
                    var fileName = $"ProofReading_{res.ProofId}{res.WareHouseName}.xlsx";

                    var workBook = new ClosedXML.Excel.XLWorkbook();
                    var ws1 = workBook.Worksheets.Add("Sheet1");

                    // Item n is written to row n+1, and row 1 is reserved for the header. Three
                    // items fill rows 2 to 4. With no items, the workbook still has one empty
                    // sheet.
                    int index = 0;
                    foreach (var item in res.Items)
                    {

                        index++;

                        // The header is written only while handling the first item, so an empty
                        // Items list produces no header row.
                        if (index == 1) //first row
                        {
                            ws1.Cell(index, 1).Value = "清单编号";
                            ws1.Cell(index, 2).Value = "序号";
                            ws1.Cell(index, 3).Value = "品名";
                           
                            ws1.Cell(index, 4).Value = "单价";
                            ws1.Cell(index, 5).Value = "优惠价";
                            ws1.Cell(index, 6).Value = "条码";
                            ws1.Cell(index, 7).Value = "数量";
                            ws1.Cell(index, 8).Value = "货号";
                            ws1.Cell(index, 9).Value = "单价2";
                            ws1.Cell(index, 10).Value = "报警数量";
                            ws1.Cell(index, 11).Value = "应到数量";
                            ws1.Cell(index, 12).Value = "实到数量";

                        }

                        
                        ws1.Cell(index + 1, 1).Value = item.ProofId;
                        // Each value is followed by SetDataType so that the cell's type is set
                        // explicitly to number or text.
                        ws1.Cell(index + 1, 1).SetDataType(ClosedXML.Excel.XLDataType.Number);
                        ws1.Cell(index + 1, 2).Value = item.Id;
                        ws1.Cell(index + 1, 2).SetDataType(ClosedXML.Excel.XLDataType.Number);
                        ws1.Cell(index + 1, 3).Value = item.Nazov;
                        ws1.Cell(index + 1, 3).SetDataType(ClosedXML.Excel.XLDataType.Text);
                        ws1.Cell(index + 1, 4).Value = item.Cena;
                        ws1.Cell(index + 1, 4).SetDataType(ClosedXML.Excel.XLDataType.Number);
                        // Column 5 is always written as empty text.
                        ws1.Cell(index + 1, 5).Value = "";
                        ws1.Cell(index + 1, 5).SetDataType(ClosedXML.Excel.XLDataType.Text);
                        ws1.Cell(index + 1, 6).Value = item.Barcode;
                        ws1.Cell(index + 1, 6).SetDataType(ClosedXML.Excel.XLDataType.Text);
                        // Column 7 is derived from the two counts stored in columns 11 and 12:
                        // Surplus 12 with Mnozstvo 10 gives 2, and Surplus 8 gives -2.
                        ws1.Cell(index + 1, 7).Value = item.Surplus - item.Mnozstvo;
                        ws1.Cell(index + 1, 7).SetDataType(ClosedXML.Excel.XLDataType.Number);
                        ws1.Cell(index + 1, 8).Value = item.Kod;
                        ws1.Cell(index + 1, 8).SetDataType(ClosedXML.Excel.XLDataType.Text);
                        ws1.Cell(index + 1, 9).Value = item.Cena2;
                        ws1.Cell(index + 1, 9).SetDataType(ClosedXML.Excel.XLDataType.Number);
                        ws1.Cell(index + 1, 10).Value = item.WarningAt;
                        ws1.Cell(index + 1, 10).SetDataType(ClosedXML.Excel.XLDataType.Number);
                        ws1.Cell(index + 1, 11).Value = item.Mnozstvo;
                        ws1.Cell(index + 1, 11).SetDataType(ClosedXML.Excel.XLDataType.Number);
                        ws1.Cell(index + 1, 12).Value = item.Surplus;
                        ws1.Cell(index + 1, 12).SetDataType(ClosedXML.Excel.XLDataType.Number);
                       

                    }



                    using (MemoryStream memorystream = new MemoryStream())
                    {
                        workBook.SaveAs(memorystream);
                        // ToArray copies the saved bytes, so the stream can be disposed when the
                        // using block ends while the returned file result still holds its content.
                        var content = memorystream.ToArray();

                        return File(content, contentType, fileName);

                    }

                }
                catch (Exception ex)
                {

                   // Failures while building or saving the workbook are written to the console and
                   // returned as a 400 with the message.
                   Console.WriteLine(ex.Message);
                    return BadRequest(ex.Message);
                }




               
            }

            // Reached only when the summary lookup returned null, and it sends a 404 with no body
            // value.
            return NotFound(null);
        }

    }
}
