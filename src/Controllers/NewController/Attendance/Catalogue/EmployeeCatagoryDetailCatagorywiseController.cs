/*
 * Manages employee-category detail entries grouped by category, with each HTTP route running one
 * stored procedure through DapperHelper. The GET list is filtered by payroll type, category and
 * employee type. The four POST routes each pass their own model type to the status-update,
 * add-all, update and delete procedures. Each action catches any exception and returns 500 with
 * success false and the exception message, while success is a bare 200 or a 200 carrying the list.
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
    /// <summary>
    /// The controller name is spelled Catagory while every route it declares uses Category, and
    /// clients must call the route strings exactly as written.
    /// </summary>
    public class EmployeeCatagoryDetailCatagorywiseController : ApiController
    {
        /// <summary>
        /// Sends the whole body in one procedure call; this action does no per-row work or
        /// validation of its own.
        /// </summary>
        [HttpPost, Route("api/EmployeeCategoryDetailCategorywiseUpdateStatusAll")]
        public IHttpActionResult UpdateStatus(EmployeeCategoryDetailCategorywiseUpdateStatusAll_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryDetailCategorywiseUpdateStatusAll", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpGet, Route("api/EmployeeCategoryDetailCategorywiseList")]
        public IHttpActionResult Select(int payroll_type, int category, int employee_type)
        {
            try
            {
                // For ?payroll_type=1&category=2&employee_type=3 the procedure gets payroll_type =
                // 1, category = 2 and employee_type = 3, named after the C# parameters, so
                // renaming a parameter changes both the query key and the value name.
                var Data = DapperHelper.QueryStoredProcedure<EmployeeCategoryDetailCategorywiseList_dt>("sp_EmployeeCategoryDetailCategorywiseList", new { payroll_type, category, employee_type }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeCategoryDetailCategorywiseAddAll")]
        public IHttpActionResult Add(EmployeeCategoryDetailCategorywiseAddAll_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryDetailCategorywiseAddAll", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeCategoryDetailCategorywiseUpdate")]
        public IHttpActionResult Update(EmployeeCategoryDetailCategorywiseUpdate_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryDetailCategorywiseUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeCategoryDetailCategorywiseDelete")]
        public IHttpActionResult Delete(EmployeeCategoryDetailCategorywiseDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryDetailCategorywiseDelete", model);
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
