/*
 * Cancels a discharge by passing the posted DischargeCancel_dt body to the sp_DischargeCancel
 * stored procedure, and reports only success or failure to the caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.InpatientSection
{
    public class DischargeCancelController : ApiController
    {
        [HttpPost]
        [Route("api/DischargeCancel")]
        public IHttpActionResult InPatientCashReceiptRefundInsert(DischargeCancel_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DischargeCancel", model);
                return Ok();
            }
            catch (Exception ex)
            {
                // Only the exception text reaches the client, in a 500 response whose body has
                // Success false and that message.
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }
    }
}
