/*
 * Exposes GET api/PurchaseReturnSlip, which sends the mrnno query value to sp_PurchaseReturnSlip
 * and returns its rows as PurchaseReturnSlip_dt objects. It has the same shape as the MRN print
 * endpoint, with a different procedure and row type.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment
{
    public class PurchaseReturnSlipController : ApiController
    {
        [HttpGet]
        [Route("api/PurchaseReturnSlip")]
        public IHttpActionResult Details(string mrnno)
        {
            try
            {
                var res = DapperHelper.QueryStoredProcedure<PurchaseReturnSlip_dt>("sp_PurchaseReturnSlip", new { mrnno }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                // Any failure, whether in the call or while reading rows, becomes a 500 response
                // carrying success false and the exception text.
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
