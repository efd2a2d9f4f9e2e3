/*
 * Serves the maximum-sales report through one GET route. It takes a date range, passes it to the
 * sp_MaximumSalesReport stored procedure through DapperHelper, and returns the rows as a list, or
 * a 500 response carrying the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory
{
    public class MaximumSalesController : ApiController
    {
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/MaximumSalesReport")]
        public IHttpActionResult Select(DateTime init,DateTime final)
        {
            try
            {
                // init and final go in as the member names of the anonymous object, so these are
                // the parameter names the procedure receives.
                var result = DapperHelper.QueryStoredProcedure<MaximumSalesReport_dt>("sp_MaximumSalesReport", new { init, final }).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }


        }



    }
}
