/*
 * Serves designation records through stored procedures called via DapperHelper: GET returns the
 * rows matching a search string, and the POST routes hand a Designation_dt body to the insert or
 * update procedure. Every action wraps its call in a try so that any exception reaches the client
 * as a 500 JSON body with success false and the message.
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
    public class DesignationController : ApiController
    {
        /// <summary>
        /// search is optional, so a call to api/DesignationSelect with no query string still binds,
        /// using the declared default.
        /// </summary>
        [HttpGet, Route("api/DesignationSelect")]
        public IHttpActionResult Select(string search = "")
        {
            try
            {
                var Data = DapperHelper.QueryStoredProcedure<Designation_dt>("sp_DesignationSelect", new { search }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/DesignationInsert")]
        public IHttpActionResult Insert(Designation_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DesignationInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        /// <summary>
        /// Update is a POST taking the same Designation_dt shape as Insert; only the procedure name
        /// differs between the two routes.
        /// </summary>
        [HttpPost, Route("api/DesignationUpdate")]
        public IHttpActionResult Update(Designation_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DesignationUpdate", model);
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
