/*
 * Returns, as a list, the rows a single stored procedure yields for a given payroll type id,
 * through one GET route that turns any exception into a 500 JSON body with success false and the
 * message.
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
    public class EmployeeCatagoryVsEmployeeController : ApiController
    {
        [HttpGet, Route("api/EmployeeCatagoryVsEmployeeSelect")]
        public IHttpActionResult Select(int payroll_type_id)
        {
            try
            {
                // payroll_type_id is forwarded under that same name, so ?payroll_type_id=2 passes
                // 2.
                var Data = DapperHelper.QueryStoredProcedure<EmployeeCatagoryVsEmployeeSelect_dt>("sp_EmployeeCatagoryVsEmployeeSelect", new { payroll_type_id }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }
    }
}
