/*
 * Serves one GET report that calls sp_NetPurchaseReport with a date range and firm and returns the
 * rows as SupplierNetPurchase_dt, or a 500 response with the exception message.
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
    public class SupplierNetPurchaseController : ApiController
    {
        [HttpGet]
        [Route("api/SupplierNetPurchaseReport")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm)
        {
            try
            {
                // The procedure name lacks the Supplier prefix used by the controller and route,
                // so when tracing this report into the database, search for sp_NetPurchaseReport
                // rather than the route.
                List<SupplierNetPurchase_dt> response = DapperHelper.QueryStoredProcedure<SupplierNetPurchase_dt>("sp_NetPurchaseReport", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm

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
