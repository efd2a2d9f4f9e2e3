/*
 * Serves two read-only GET reports: a near-expiry product list filtered by days, expiry option,
 * company, user, firm and tag, and a sum keyed only by user. Both actions pass their query-string
 * values to a stored procedure, collect the rows into a list and answer 200 with it, or answer 500
 * with success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockAnalysis.NearExpiryProduct
{
    public class NearExpiryProductController : ApiController
    {
        [HttpGet]
        [Route("api/NearExpiryProductList")]
        public IHttpActionResult Select(int nday, int cboexpiry, int compcode, int userid, int nfirm, string tag)
        {
            try
            {
                // Each anonymous property takes its method parameter's name, so renaming a
                // parameter changes both the query-string key and the name handed to the
                // procedure.
                List<NearExpiryProductList_dt> obj = DapperHelper.QueryStoredProcedure<NearExpiryProductList_dt>("sp_NearExpiryProductList", new { nday, cboexpiry, compcode, userid, nfirm, tag}).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        [HttpGet]
        [Route("api/NearExpiryProductSum")]
        public IHttpActionResult Sum(int userid)
        {
            try
            {
                // The sum needs nothing but userid, so any other filter the list used does not
                // reach this procedure.
                List<DatewiseCashReceiptSum_dt> obj = DapperHelper.QueryStoredProcedure<DatewiseCashReceiptSum_dt>("sp_NearExpiryProductSum", new { userid }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
