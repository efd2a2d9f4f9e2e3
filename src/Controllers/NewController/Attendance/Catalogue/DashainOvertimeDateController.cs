/*
 * Reads, adds and removes Dashain overtime date entries, with one stored procedure per route
 * called through DapperHelper. The GET route returns the rows for a date range as a list, and the
 * POST routes forward the posted body as it arrives. Any failure becomes a 500 with success false
 * and the exception message.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue;

namespace belmedor.api.Belmedor.Controllers.NewController.Attendance.Catalogue
{
    public class DashainOvertimeDateController : ApiController
    {
        [HttpGet, Route("api/DashainOvertimeDateSelect")]
        public IHttpActionResult Select(DateTime init, DateTime final)
        {
            try
            {
                // init and final reach the helper under those exact names, taken from the C#
                // parameter names, so renaming either changes both the query-string key and the
                // value name the procedure receives.
                var Data = DapperHelper.QueryStoredProcedure<DashainOvertimeDateSelect_dt>("sp_DashainOvertimeDateSelect", new { init, final }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/DashainOvertimeDateInsert")]
        public IHttpActionResult Insert(DashainOvertimeDateInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DashainOvertimeDateInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        /// <summary>
        /// Delete reuses DashainOvertimeDateInsert_dt, so the delete procedure receives the same
        /// property set as the insert, and a change to that model affects both routes.
        /// </summary>
        [HttpPost, Route("api/DashainOvertimeDateDelete")]
        public IHttpActionResult Delete(DashainOvertimeDateInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DashainOvertimeDateDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }
    }
}
