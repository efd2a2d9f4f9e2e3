/*
 * Serves debtor analysis reads. GET api/DebtorAnalysisSelect passes firm, a date range, userid and
 * sect_code to sp_DebtorAnalysis. GET api/DebtorAnalysisSum passes only userid to
 * sp_DebtorAnalysisSum. Each read returns a list of rows, or a 500 response with success false and
 * the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsAccount.DebtorSection
{
    public class DebtorAnalysisController : ApiController
    {
        [HttpGet]
        [Route("api/DebtorAnalysisSelect")]
        public IHttpActionResult Select(int firm, DateTime init, DateTime final, int userid, int sect_code)
        {
            try
            {
                // init and final are bound from the query string as DateTime values and go to the
                // procedure unchecked, so an init later than final is passed through as sent.
                var res = DapperHelper.QueryStoredProcedure<DebtorAnalysis_dt>("sp_DebtorAnalysis", new { firm, init, final, userid, sect_code }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/DebtorAnalysisSum")]
        public IHttpActionResult Sum(int userid)
        {
            try
            {
                // Only userid reaches this procedure, so the sum cannot be narrowed by firm, dates
                // or section the way the select call is.
                var res = DapperHelper.QueryStoredProcedure<DebtorAnalysisSum_dt>("sp_DebtorAnalysisSum", new { userid }).ToList();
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
