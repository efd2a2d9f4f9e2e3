/*
 * Serves three read-only registers for a date range, each backed by its own stored procedure and
 * row type. Every action binds init and final from the query string and passes them on unchanged.
 * On success it returns the rows as a list; on failure it returns a 500 carrying the exception
 * text. The range is forwarded as given, so what an inverted or single-day range returns is
 * decided by the procedures.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.MasterRegister;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class MasterRegisterController : ApiController
    {
        [HttpGet]
        [Route("api/HMIS/MasterRegister")]
        public IHttpActionResult GetMasterRegister(DateTime init, DateTime final)
        {
            try
            {
                // The anonymous object takes its member names from the arguments, so renaming init
                // or final changes the parameter names handed to the helper.
                IEnumerable<HmisReport_dt> ds = DapperHelper.QueryStoredProcedure<HmisReport_dt>("sp_JanaswasthaReport", new { init, final });
                // ToList runs the read inside the try, so failures while fetching rows end in the
                // catch.
                var response = ds.ToList();
                return Ok(response);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));

            }
        }
        [HttpGet]
        [Route("api/HMIS/MasterPatientRegister")]
        public IHttpActionResult GetMasterPatient(DateTime init, DateTime final)
        {
            try
            {
                // This uses the same date pair with a different procedure. The response fields
                // follow HmisPatient_dt.
                IEnumerable<HmisPatient_dt> ds = DapperHelper.QueryStoredProcedure<HmisPatient_dt>("sp_JanaswasthaPatient", new { init, final });
                var response = ds.ToList();
                return Ok(response);

            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));

            }
        }
        [HttpGet]
        [Route("api/HMIS/MasterServiceTypeRegister")]
        public IHttpActionResult GetMasterServiceType(DateTime init, DateTime final)
        {
            try
            {
                // The service-type breakdown uses the same range handling as the other two
                // registers, so only the procedure and the row type differ.
                IEnumerable<HmisServicetype_dt> ds = DapperHelper.QueryStoredProcedure<HmisServicetype_dt>("sp_JanaswasthaServiceType", new { init, final });
                var response = ds.ToList();
                return Ok(response);

            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));

            }
        }
    }
}
