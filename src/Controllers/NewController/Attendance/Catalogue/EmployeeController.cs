/*
 * Serves employee records through three routes, each running one stored procedure via
 * DapperHelper: a GET search that returns a list of EmployeeSelect_dt, and POST insert and update
 * routes that take EmployeeInsert_dt. Any exception ends as a 500 JSON answer with success false
 * and the exception message, and success is a plain 200.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.Attendance.Catalogue
{
    public class EmployeeController : ApiController
    {
        /// <summary>
        /// search defaults when omitted, so api/EmployeeSelect alone is a valid call; the value is
        /// forwarded under the name search.
        /// </summary>
        [HttpGet, Route("api/EmployeeSelect")]
        public IHttpActionResult Select(string search = "")
        {
            try
            {
                var Data = DapperHelper.QueryStoredProcedure<EmployeeSelect_dt>("sp_EmployeeSelect", new { search }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeInsert")]
        public IHttpActionResult Insert(EmployeeInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        /// <summary>
        /// Update takes the EmployeeInsert_dt type used by Insert; only the procedure name
        /// separates the two routes.
        /// </summary>
        [HttpPost, Route("api/EmployeeUpdate")]
        public IHttpActionResult Update(EmployeeInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeUpdate", model);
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
