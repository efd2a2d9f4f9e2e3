/*
 * Gives the product view of the stock MIS. Select sends a date range, firm, md_code, type,
 * party_type and userid to sp_StockMISProduct, and Get fetches totals from sp_StockMISProductSum
 * by userid. An error in either route comes back as a 500 with success false and the exception
 * message.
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
    public class ProductController : ApiController
    {
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockMISProduct")]
        public IHttpActionResult Select(DateTime init, DateTime final, int firm, int md_code, string type, string party_type, int userid)
        {
            try
            {
                // The result is materialized with ToList before Ok, so the serializer gets a
                // finished list and any failure while reading rows stays inside the try.
                var result = DapperHelper.QueryStoredProcedure<StockMISProductSector_dt>("sp_StockMISProduct", new { init, final, firm, md_code, type, party_type,userid }).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockMISProductSum")]
        public IHttpActionResult Get(int userid)
        {
            try
            {
                // Only userid is sent, so none of Select's date, product or type filters reach the
                // sum procedure.
                var result = DapperHelper.QueryStoredProcedure<StockMISproductSum_dt>("sp_StockMISProductSum", new { userid}).ToList();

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
