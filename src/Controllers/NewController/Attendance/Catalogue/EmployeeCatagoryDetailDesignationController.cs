/*
 * Manages employee-category detail rows at designation level. A GET list is filtered by category,
 * employee type, designation code and payroll type, and three POST routes forward a body to the
 * UpdateStatusAll, UpdateAll and DeleteAll procedures. Each route calls one stored procedure
 * through DapperHelper with either the posted model or the query values, and any exception becomes
 * a 500 answer with success false and its message.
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
    public class EmployeeCatagoryDetailDesignationController : ApiController
    {
        /// <summary>
        /// The action is named Insert but serves the UpdateStatusAll route; with attribute routing
        /// the route string, not the method name, picks the action.
        /// </summary>
        [HttpPost, Route("api/EmployeeCatagoryDetailDesignationUpdateStatusAll")]
        public IHttpActionResult Insert(UpdateStatusAll_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCatagoryDetailDesignationUpdateStatusAll", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpGet, Route("api/EmployeeCatagoryDetailDesignationList")]
        public IHttpActionResult Select(int category, int emp_type, int desig_code,int payroll_type)
        {
            try
            {
                // The four query values go to the helper in one anonymous object whose member
                // names come from the parameters, for example category = 2, emp_type = 1,
                // desig_code = 5, payroll_type = 3. These route strings spell Catagory, unlike
                // those of the Catagorywise controller.
                var Data = DapperHelper.QueryStoredProcedure<DesignationList_dt>("sp_EmployeeCatagoryDetailDesignationList", new { category, emp_type, desig_code, payroll_type }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeCatagoryDetailDesignationUpdateAll")]
        public IHttpActionResult Update(DesignationUpdateAll_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCatagoryDetailDesignationUpdateAll", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeCatagoryDetailDesignationDeleteAll")]
        public IHttpActionResult Delete(DesignationDeleteAll_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCatagoryDetailDesignationDeleteAll", model);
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
