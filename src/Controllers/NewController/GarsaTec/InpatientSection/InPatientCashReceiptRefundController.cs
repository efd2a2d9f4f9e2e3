/*
 * Records an inpatient cash receipt refund by passing the posted
 * InPatientCashReceiptRefundInsert_dt body to sp_InPatientCashReceiptRefundInsert, and answers 200
 * on success or 500 on any exception.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.InpatientSection
{
    public class InPatientCashReceiptRefundController : ApiController
    {
        [HttpPost]
        [Route("api/InPatientCashReceiptRefundInsert")]
        public IHttpActionResult InPatientCashReceiptRefundInsert(InPatientCashReceiptRefundInsert_dt model)
        {
            try
            {
                // Whatever ExecuteStoredProcedure returns is ignored, so the client gets no id or
                // row count back from the insert.
                DapperHelper.ExecuteStoredProcedure("sp_InPatientCashReceiptRefundInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                // The message goes out with Success false so callers can tell a failed insert
                // apart from the empty 200 body.
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }
    }
}
