/*
 * Returns profit-and-loss or balance-sheet rows from the sp_PLBSReport stored procedure. Every
 * query-string value goes straight to the procedure: date range, opening and closing options, a
 * stock value, firm selection, user and account type. Any exception becomes a 500 response
 * carrying success=false and the exception message.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Acc;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class ProfitLossReportController : ApiController
    {
      

        // GET api/<controller>
        [HttpGet]
        [Route("api/ProfitLossReport/")]
        public IHttpActionResult Get(DateTime init, DateTime final, int opening_inc, double stock, int firm, int closing_ex, int userid, int all_firm, int pl_bs, int account_type)
            {

            try
            {
                // The action parameter closing_ex is sent to the procedure under the name
                // closing_exp, so the query-string name and the procedure parameter name differ.
                var dt = DapperHelper.QueryStoredProcedure<ProfitLossReport_dt>("sp_PLBSReport", new
                {
                    init = init,
                    final = final,
                    opening_inc = opening_inc,
                    stock = stock,
                    firm = firm,
                    closing_exp = closing_ex,
                    userid = userid,
                    all_firm = all_firm,
                    pl_bs = pl_bs,
                    account_type = account_type
                }).ToList();

                return Ok(dt);
            }
            catch (Exception e)
            {
                string message = e.Message;
                // The error body has the shape { success, data }, with data holding only the
                // exception's message text. The other controllers here use the same shape when
                // they catch an error.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, data = message }));
            }
        }
        
    }
}
