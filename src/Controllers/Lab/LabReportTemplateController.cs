/*
 * Lists and saves lab report templates through stored procedures. GET returns the rows as a bare
 * JSON array, unlike the Lab setup actions, which wrap their rows in a named property. POST hands
 * the whole body to one insert-or-update procedure. Both actions turn an exception into a 500
 * response with success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Lab;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class LabReportTemplateController : ApiController
    {
        [HttpGet]
        [Route("api/LabReportTemplate")]
        public IHttpActionResult Get()
        {
            try
            {
                // Passing null sends no parameters, so the procedure returns its full template
                // list.
                var dt = DapperHelper.QueryStoredProcedure<LabReportTemplate_dt>("sp_ReportTemplateSelect",null).ToList();
                // The list is returned directly, so clients receive an array rather than an object
                // with a key.
                return Ok(dt);
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));

            }
        }

        [HttpPost]
        [Route("api/LabReportTemplate")]
        public IHttpActionResult Post(LabReportTemplateInsert_dt model)
        {
            try
            {
                // The model's property names become the procedure's parameter names, and the
                // procedure itself decides whether a row is inserted or updated.
                DapperHelper.ExecuteStoredProcedure("sp_ReportTemplateInsertUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }
    }
}
