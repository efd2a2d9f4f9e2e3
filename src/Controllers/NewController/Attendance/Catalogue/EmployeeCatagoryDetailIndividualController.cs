/*
 * Handles the individual-level employee-category detail entries. A GET lookup takes employee type
 * id, employee type and designation code, and POST routes insert, update and delete, with one
 * stored procedure each called via DapperHelper. Each action returns 200 on success and, on any
 * exception, a 500 JSON body with success false and the exception message.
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
    public class EmployeeCatagoryDetailIndividualController : ApiController
    {
        /// <summary>
        /// emptype_id and emptype are separate values passed side by side; both, together with
        /// desi_code, reach the helper under their C# parameter names, so renaming one changes the
        /// query key the client must send.
        /// </summary>
        [HttpGet, Route("api/EmployeeCategoryDetailIndividualSelect")]
        public IHttpActionResult Select(int emptype_id, int emptype, int desi_code)
        {
            try
            {
                // ToList reads every row before returning, which keeps enumeration errors inside
                // the try.
                var Data = DapperHelper.QueryStoredProcedure<EmployeeCategoryDetailIndividualSelect_dt>("sp_EmployeeCategoryDetailIndividualSelect", new { emptype_id, emptype, desi_code }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeCategoryDetailIndividualInsert")]
        public IHttpActionResult Insert(EmployeeCategoryDetailIndividualInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryDetailIndividualInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        /// <summary>
        /// Update binds EmployeeCategoryDetailIndividualInsert_dt, the same type as Insert, while
        /// Delete has its own model, so a property added to the insert model also reaches the
        /// update procedure.
        /// </summary>
        [HttpPost, Route("api/EmployeeCategoryDetailIndividualUpdate")]
        public IHttpActionResult Update(EmployeeCategoryDetailIndividualInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryDetailIndividualUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/EmployeeCategoryDetailIndividualDelete")]
        public IHttpActionResult Delete(EmployeeCategoryDetailIndividualDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmployeeCategoryDetailIndividualDelete", model);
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
