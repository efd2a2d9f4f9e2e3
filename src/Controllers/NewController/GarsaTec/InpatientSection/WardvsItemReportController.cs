/*
 * Provides two lookup lists, drugs and wards, each read from a stored procedure that takes userid
 * and a search string. Both actions are read-only and return rows as a JSON list, or a 500 with
 * success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.InpatientSection
{
    public class WardvsItemReportController : ApiController
    {
        //Get
        [HttpGet, Route("api/DrugSelect")]
        public IHttpActionResult Drug(int userid, string search = "")
        {
            try
            {
                // When the query string leaves out search, its default empty string is passed to
                // the procedure instead of null; a search with no rows gives [] with status 200.
                var users = DapperHelper.QueryStoredProcedure<DrugSelect_dt>("sp_DrugSelect", new
                {
                    userid = userid,
                    search = search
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
        [HttpGet, Route("api/WardSelect")]
        public IHttpActionResult Ward(int userid, string search = "")
        {
            try
            {
                // This takes the same userid and search pair as the drug lookup; only the
                // procedure and the row type differ.
                var users = DapperHelper.QueryStoredProcedure<WardSelect_dt>("sp_WardSelect", new
                {
                    userid = userid,
                    search = search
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
