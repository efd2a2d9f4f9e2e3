/*
 * Lists, inserts and updates employee categories, with each route running one stored procedure
 * through DapperHelper. The GET list takes employee type id and employee type from the query, and
 * the POST routes forward an EmployeeCategoryInsert_dt body. Any exception is caught and returned
 * as a 500 with success false and its message.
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
    public class EmployeeCategoryController : ApiController
    {
        [HttpGet, Route("api/EmployeeCategoryList")]
        public IHttpActionResult Select(int emptype_id, int emptype)
        {
            try
            {
                // Both query values reach the helper under their parameter names, so for
                // ?emptype_id=4&emptype=1 it receives emptype_id = 4 and emptype = 1.
                var Data = DapperHelper.QueryStoredProcedure<EmployeeCategoryList_dt>("sp_EmployeeCategoryList", new { emptype_id, emptype }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeCategoryInsert")]
        public IHttpActionResult Insert(EmployeeCategoryInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        /// <summary>
        /// Update binds the same EmployeeCategoryInsert_dt as Insert, so the two procedures receive
        /// an identical set of properties and a change to the model affects both.
        /// </summary>
        [HttpPost, Route("api/EmployeeCategoryUpdate")]
        public IHttpActionResult Update(EmployeeCategoryInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryUpdate", model);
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
