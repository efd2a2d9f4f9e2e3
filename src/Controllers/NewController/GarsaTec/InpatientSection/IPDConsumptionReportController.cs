/*
 * Supports an inpatient consumption report: one POST inserts data through a stored procedure, and
 * two GETs read back a summary and a sum for a given userid, login_id and session_id. The two
 * reads take the same parameters and differ only in the procedure they call and the row type they
 * map to. Any failure in an action becomes a 500 with success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.InpatientSection
{
    public class IPDConsumptionReportController : ApiController
    {
        //Post
        [HttpPost, Route("api/IPDConsumptionReportInsert")]
        public IHttpActionResult Insert(IPDConsumptionReportInsert_dt model)
        {
            try
            {
                // The insert returns no body, so reading the report needs a separate call to one
                // of the GETs below.
                var post = DapperHelper.ExecuteStoredProcedure("sp_IPDConsumptionReportInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Get
        [HttpGet, Route("api/IPDConsumptionReportSummary")]
        public IHttpActionResult Summary(int userid, int login_id, int session_id)
        {
            try
            {
                // The three ids are passed under the same names, and ToList reads every row inside
                // the try, so a database failure reaches the catch below.
                var users = DapperHelper.QueryStoredProcedure<IPDConsumptionReportSummary_dt>("sp_IPDConsumptionReportSummary", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Get
        [HttpGet, Route("api/IPDConsumptionReportSum")]
        public IHttpActionResult Sum(int userid, int login_id, int session_id)
        {
            try
            {
                // Rows map to IPDConsumptionReportSum_dt rather than the summary type, and the
                // response is still a JSON list even when the procedure returns one row.
                var users = DapperHelper.QueryStoredProcedure<IPDConsumptionReportSum_dt>("sp_IPDConsumptionReportSum", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }
    }
}
