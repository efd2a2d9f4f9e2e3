/*
 * Records an online reorder by passing the bound OnlineReorder_dt body to a stored procedure. It
 * replies with a bare 200 on success, or with 500, success set to false and the exception message
 * on any failure.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using belmedor.api.Belmedor.Models.OnlineShopping;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.OnlineShopping
{
    public class OnlineReorderController : ApiController
    {
        [HttpPost]
        [Route("api/OnlineShopping/Reorder/Insert")]
        public IHttpActionResult PostOpdTempRec(OnlineReorder_dt model)
        {
            try
            {
                // Nothing this call returns is passed back to the caller.
                DapperHelper.ExecuteStoredProcedure("sp_OnlineReorder", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }
    }
}
