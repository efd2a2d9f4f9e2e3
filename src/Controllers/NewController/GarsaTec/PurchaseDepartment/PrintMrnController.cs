/*
 * Exposes GET api/PrintMRN. It passes the mrnno query value to the stored procedure sp_PrintMRN
 * and returns the resulting rows as a list of PrintMRN_dt.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment
{
    public class PrintMrnController : ApiController
    {
        [HttpGet]
        [Route("api/PrintMRN")]
        public IHttpActionResult Details(string mrnno)
        {
            try
            {
                // Dapper names the SQL parameter after the anonymous property, so mrnno must match
                // both the procedure's parameter and the query-string key.
                var res = DapperHelper.QueryStoredProcedure<PrintMRN_dt>("sp_PrintMRN", new { mrnno }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
