/*
 * Exposes the sector view of the stock MIS through two GET routes that take the same five inputs:
 * a date range, sect_code, firm and type. Select returns detail rows from sp_StockMISSector and
 * Get returns totals from sp_StockMISSectorSum, so a client can pass an identical query string to
 * both.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockMIS
{
    public class SectorsController : ApiController
    {
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockMISSector")]
        public IHttpActionResult Select(DateTime init,DateTime final, int sect_code,int firm,string type)
        {
            try
            {
                // This route returns the per-row data. Any exception, including one raised while
                // ToList reads the rows, maps to a 500.
                var result = DapperHelper.QueryStoredProcedure<StockMISSectorCompany_dt>("sp_StockMISSector", new { init, final, sect_code, firm, type }).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockMISSectorSum")]
        public IHttpActionResult Get(DateTime init, DateTime final, int sect_code, int firm, string type)
        {
            try
            {
                // Uses the same anonymous parameter set as Select, so the detail and the totals
                // are requested with the same values when the client calls both with one query
                // string.
                var result = DapperHelper.QueryStoredProcedure<StockMISSectorSum_dt>("sp_StockMISSectorSum", new { init, final, sect_code, firm, type }).ToList();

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
