/*
 * Serves one GET report that passes a date range, firm and a numeric amount to
 * sp_PurchaseSalesReportAmount and returns the rows as PurchaseSalesExport_dt, or a 500 response
 * with the exception message.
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
    public class PurchaseSalesExportController : ApiController
    {
        [HttpGet]
        [Route("api/PurchaseSalesReportAmount")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, double amount)
        {
            try
            {
                List<PurchaseSalesExport_dt> response = DapperHelper.QueryStoredProcedure<PurchaseSalesExport_dt>("sp_PurchaseSalesReportAmount", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm,
                    @amount = amount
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
