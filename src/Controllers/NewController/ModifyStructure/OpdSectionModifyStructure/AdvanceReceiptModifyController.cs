/*
 * Exposes a GET endpoint that builds an AdvanceReceiptModify and runs five of its methods in a
 * fixed sequence, answering 200 OK once all of them return. Any exception that escapes the
 * constructor or those calls becomes a 500 response carrying a false flag and the exception
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class AdvanceReceiptModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/AdvanceReceiptModify")]
        public IHttpActionResult Get()
        {
            try
            {
                var obj = new AdvanceReceiptModify();
                obj.DropProc();
                obj.AccodeCardSelect();
                obj.AdvanceNewMemberInsert();
                obj.AdvanceOldMemberInsert();
                obj.AdvanceMemberSelect();
                return Ok();
            }
            catch (Exception ex)
            {
                // Only the message text goes back to the caller, not the stack trace.
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, msg)));
            }
        }
    }
}
