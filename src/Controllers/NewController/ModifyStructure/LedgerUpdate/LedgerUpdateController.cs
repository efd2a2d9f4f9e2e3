/*
 * Exposes two independent GET routes, each creating a single object and calling one method on it.
 * Either route answers 200 OK when the call returns. It answers 500 with a Message of false and
 * the exception's message when the call throws. The two routes share no state, so they can be
 * called in any order.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.LedgerUpdate;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.LedgerUpdate
{
    public class LedgerUpdateController : ApiController
    {
        [HttpGet]
        [Route("api/LedgerUpdate")]
        public IHttpActionResult LedgerUpdate()
        {
            try
            {
                LedgerUpdateSbledCode LUS = new LedgerUpdateSbledCode();                
                LUS.LedgerUpdate();  
               
                return Ok();
            }
            catch (Exception ex)
            {
                // Only the message text is sent back, so the stack trace and inner exceptions are
                // not part of the response.
                string message =ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }
        }

        [HttpGet]
        [Route("api/OpbalUpdate")]
        public IHttpActionResult OpBalUpdate()
        {
            try
            {
                // Unlike the ledger route, nothing runs before OpBalUpdateSbledCode, so this route
                // is a single call.
                OpBalUpdate OBU = new OpBalUpdate();
                OBU.OpBalUpdateSbledCode();
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }
        }
    }
}
