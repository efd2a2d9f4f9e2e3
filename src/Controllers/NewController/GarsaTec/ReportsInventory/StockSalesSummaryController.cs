/*
 * Serves the stock and sales summary. A POST sends the bound model to sp_StockSalesInsert, Select
 * reads display rows from sp_StkSalesSummaryDisplay with ten filters, and Sum reads totals from
 * sp_StkSalesSummarySum. Every route catches any exception and returns a 500 carrying success
 * false and the message.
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
    public class StockSalesSummaryController : ApiController
    {
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/StockSalesInsert")]
        public IHttpActionResult Post(StockSalesInsert_dt  model)
        {
            try
            {
                // No result is read back, so a 200 with no body only means that the call did not
                // throw.
                DapperHelper.ExecuteStoredProcedure("sp_StockSalesInsert", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }




        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockSalesSummary")]
        public IHttpActionResult Select(int userid, int compcode,int firm,int ac_code,bool zero,bool sales,string bulksystem,int div_id,int grpid,int template_id)
        {
            try
            {
                // zero and sales are bound from the query string as booleans, and grpid and
                // template_id are sent only by this route.
                var result = DapperHelper.QueryStoredProcedure<StkSalesSummaryDisplay_dt>("sp_StkSalesSummaryDisplay", new { userid, compcode, firm, ac_code,zero,sales,bulksystem,div_id,grpid,template_id}).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockSalesSummarySum")]
        public IHttpActionResult Sum(int userid, int compcode, int firm, int ac_code, bool zero, bool sales, string bulksystem, int div_id)
        {
            try
            {
                // Sum takes the first eight of Select's filters but not grpid or template_id, so
                // the totals are not narrowed by those two values.
                var result = DapperHelper.QueryStoredProcedure<StkSalesSummarySum_dt>("sp_StkSalesSummarySum", new { userid, compcode, firm, ac_code, zero, sales, bulksystem, div_id}).ToList();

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
