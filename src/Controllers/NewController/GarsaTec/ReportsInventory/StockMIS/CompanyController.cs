/*
 * Provides the company view of the stock MIS. A GET with ten filters returns rows from
 * sp_StockMISCompany, and a second GET returns totals from sp_StockMISCompanySum given only a
 * userid. Each route wraps its call so that any exception becomes a 500 response with the message.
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
    public class CompanyController : ApiController
    {
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockMISCompany")]
        public IHttpActionResult Select(DateTime init,DateTime final,int firm, int compcode, int div_id, int sb_code, string type, string party_type,bool discount, int userid)
        {
            try
            {
                // Query-string names must match these parameters exactly, including div_id and
                // party_type; the anonymous object then forwards them under the same names.
                var result = DapperHelper.QueryStoredProcedure<StockMISCompanySector_dt>("sp_StockMISCompany", new { init, final, firm, compcode, div_id, sb_code, type, party_type, discount,userid }).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockMISCompanySum")]
        public IHttpActionResult Get(int userid)
        {
            try
            {
                // Only userid reaches the sum procedure, so none of the date or company filters
                // given to Select are passed here.
                var result = DapperHelper.QueryStoredProcedure<StockMISCompanySum_dt>("sp_StockMISCompanySum", new { userid}).ToList();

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
