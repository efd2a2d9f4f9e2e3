/*
 * Serves party lookups and the party view of the stock MIS. Select searches parties for an sb_code
 * and firm, Get runs sp_StockMISParty with a date range and eight more filters, and GetSum returns
 * totals from sp_StockMISPartySum for a userid alone. All three return the list with 200, or a 500
 * holding the exception message.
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
    public class PartyController : ApiController
     {
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/PartySelect")]
        public IHttpActionResult Select(int sb_code,int firm,string search="")
        {
            try
            {
                // search defaults to an empty string when it is left out of the query string, and
                // that value is still passed on to the procedure.
                var result = DapperHelper.QueryStoredProcedure<PartySelect_dt>("sp_ac_code_viewSelectbyreg_no",new { sb_code,firm,search}).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockMISPartyGet")]
        public IHttpActionResult Get(DateTime init,DateTime final,int firm,int pt_code,int userid,bool discount,string type,int compcode,int divid,string ptype)
        {
            try
            {
                // Unlike CompanyController, this route names its filters divid and ptype, so
                // clients must send those spellings in the query string.
                var result = DapperHelper.QueryStoredProcedure<StockMISPartyGet_dt>("sp_StockMISParty", new { init, final, firm, pt_code, userid,discount,type,compcode,divid,ptype}).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockMISPartyGetSum")]
        public IHttpActionResult GetSum(int userid)
        {
            try
            {
                // GetSum forwards userid only; none of the date, firm or type filters that Get
                // takes are sent here.
                var result = DapperHelper.QueryStoredProcedure<StockMISPartyGetSum_dt>("sp_StockMISPartySum", new { userid }).ToList();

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
