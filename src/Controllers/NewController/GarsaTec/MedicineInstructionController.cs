/*
 * Stores and lists medicine instructions through two stored procedures. A POST passes its bound
 * model to the insert procedure and answers 200 OK, and a GET on the same route returns the select
 * procedure's rows as a list. An error in either action becomes a 500 response carrying the
 * exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec
{
    public class MedicineInstructionController : ApiController
    {
        [HttpPost]
        [Route("api/MedicineInstruction")]
        public IHttpActionResult Post(MedicineInstruction_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_medicine_instruction_Insert", model);
                return Ok();
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }

        [HttpGet]
        [Route("api/MedicineInstruction")]
        public IHttpActionResult Get()
        {
            try
            {
                // Passing null sends no parameter values, so the procedure is called without any
                // arguments.
                var ip = DapperHelper.QueryStoredProcedure<MedicineInstructionSelect_dt>("sp_medicine_instructionSelect", null).ToList();
                return Ok(ip);
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }
    }
}
