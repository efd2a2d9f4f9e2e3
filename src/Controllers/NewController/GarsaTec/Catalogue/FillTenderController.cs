/*
 * Handles tender entry for drugs through four stored-procedure calls: a balance lookup by md_code,
 * an insert, a listing and a single-row update. The listing passes userid, login_id and session_id
 * straight through, so all three must come as integers in the query string. Reads return rows as
 * JSON lists, and writes answer with an empty 200. Every failure becomes a 500 with success false
 * and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.Catalogue
{
    public class FillTenderController : ApiController
    {
        //Get
        [HttpGet, Route("api/FillTenderGetBalance")]
        public IHttpActionResult Balance(int md_code)
        {
            try
            {
                // A list comes back even though only one md_code is asked for, so the caller reads
                // the balance from the returned rows.
                var users = DapperHelper.QueryStoredProcedure<FillTenderGetBalance_dt>("sp_FillTenderGetBalance", new
                {
                    md_code = md_code
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Insert
        [HttpPost, Route("api/FillTenderInsert")]
        public IHttpActionResult Insert(FillTenderInsert_dt model)
        {
            try
            {
                // The result is discarded, so a 200 means only that sp_FillTenderInsert completed
                // without an exception.
                var post = DapperHelper.ExecuteStoredProcedure("sp_FillTenderInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Get
        [HttpGet, Route("api/FillTenderSelect")]
        public IHttpActionResult GetData(int userid, int login_id, int session_id)
        {
            try
            {
                // The procedure runs again on each request with the three ids under the same
                // names; nothing is cached between calls.
                var users = DapperHelper.QueryStoredProcedure<FillTenderSelect_dt>("sp_FillTenderSelect", new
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

        //Update
        [HttpPost, Route("api/FillTenderUpdateEach")]
        public IHttpActionResult Update(FillTenderUpdateEach_dt model)
        {
            try
            {
                // This takes a single FillTenderUpdateEach_dt, so changing several rows needs one
                // request for each row.
                var post = DapperHelper.ExecuteStoredProcedure("sp_FillTenderUpdateEach", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }
    }
}
