/*
 * Serves one GET endpoint that passes a date range, firm and pt_code to sp_PurchaseVatReport and
 * returns its rows as PurchaseVatReport_dt; any exception becomes a 500 response with success =
 * false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class PurchaseVatRegisterController : ApiController
    {
        [HttpGet]
        [Route("api/PurchaseVatReport")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, int pt_code)
        {
            try
            {
                // All four values are required; pt_code is sent as given, so the procedure alone
                // decides what any particular code, including 0, selects.
                List<PurchaseVatReport_dt> response = DapperHelper.QueryStoredProcedure<PurchaseVatReport_dt>("sp_PurchaseVatReport", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm,
                    @pt_code = pt_code

                }).ToList();

                return Ok(response);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
