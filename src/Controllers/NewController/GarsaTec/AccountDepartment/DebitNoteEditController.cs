/*
 * Loads, updates and deletes a debit note keyed by a date and dr_no, each through a single stored
 * procedure. The display call returns rows as a JSON list, and the two writes return an empty 200
 * once the procedure completes. Every action catches any exception and answers 500 with success
 * false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment
{
    public class DebitNoteEditController : ApiController
    {
        //Get
        [HttpGet, Route("api/DebitNoteEditDisplay")]
        public IHttpActionResult GetData(DateTime ddate, string dr_no)
        {
            try
            {
                // The date and dr_no from the query string become the procedure's parameters, and
                // the rows are fully read inside the try before being returned.
                var users = DapperHelper.QueryStoredProcedure<DebitNoteEditDisplay_dt>("sp_DebitNoteEditDisplay", new
                {
                    ddate = ddate,
                    dr_no = dr_no
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Update
        [HttpPost, Route("api/DebitNoteUpdate")]
        public IHttpActionResult Update(DebitNoteUpdate_dt model)
        {
            try
            {
                // The whole DebitNoteUpdate_dt body is handed to the procedure, and its result is
                // thrown away, so a 200 carries no row count.
                var post = DapperHelper.ExecuteStoredProcedure("sp_DebitNoteUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Delete
        [HttpPost, Route("api/DebitNoteDelete")]
        public IHttpActionResult Delete(DebitNoteDelete_dt model)
        {
            try
            {
                // The delete keys come in the POST body as DebitNoteDelete_dt, and a failure
                // inside the procedure surfaces as the 500 below.
                var post = DapperHelper.ExecuteStoredProcedure("sp_DebitNoteDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }
    }
}
