/*
 * Loads, updates and deletes a credit note found by a date and cr_no, with each action calling one
 * stored procedure. Reads return the procedure's rows as a JSON list. Writes take a model from the
 * request body and answer with an empty 200. Any exception becomes a 500 carrying success false
 * and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment
{
    public class CreditNoteEditController : ApiController
    {
        //Get
        [HttpGet, Route("api/CreditNoteEditDisplay")]
        public IHttpActionResult GetData(DateTime ddate, string cr_no)
        {
            try
            {
                // Both the date and the note number are sent as procedure parameters; when nothing
                // matches, the caller gets an empty array with status 200.
                var users = DapperHelper.QueryStoredProcedure<CreditNoteEditDisplay_dt>("sp_CreditNoteEditDisplay", new
                {
                    ddate = ddate,
                    cr_no = cr_no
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
        [HttpPost, Route("api/CreditNoteUpdate")]
        public IHttpActionResult Update(CreditNoteUpdate_dt model)
        {
            try
            {
                // Success means only that the procedure did not throw, because its discarded
                // result is never checked for affected rows.
                var post = DapperHelper.ExecuteStoredProcedure("sp_CreditNoteUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Delete
        [HttpPost, Route("api/CreditNoteDelete")]
        public IHttpActionResult Delete(CreditNoteDelete_dt model)
        {
            try
            {
                // Deletion uses POST, so the note's keys arrive in the JSON body bound to
                // CreditNoteDelete_dt instead of the query string.
                var post = DapperHelper.ExecuteStoredProcedure("sp_CreditNoteDelete", model);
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
