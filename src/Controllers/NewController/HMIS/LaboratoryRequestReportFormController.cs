/*
 * Inserts, updates and lists laboratory request records through stored procedures. The two POST
 * actions bind a LabRequest_dt from the request body and pass the whole object to
 * DapperHelper.ExecuteStoredProcedure, so its properties supply the procedure's parameters. They
 * return an empty 200 on success. The GET action lists the records for one hospital id. All three
 * actions turn any exception into a 500 with success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.HMIS.Tuberculosis.LaboratoryRequestReportForm;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class LaboratoryRequestReportFormController : ApiController
    {

        [HttpPost]
        [Route("api/HMIS/LabRequestInsert")]
        public IHttpActionResult Insert(LabRequest_dt model)
        {
            try
            {
                // Nothing comes back from the procedure, so the caller gets no new id or row
                // count.
                DapperHelper.ExecuteStoredProcedure("sp_LabRequestInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string str_Message = ex.Message.ToString();
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = str_Message }));
            }
        }


        [HttpPost]
        [Route("api/HMIS/LabRequestUpdate")]
        public IHttpActionResult VaccineInsert(LabRequest_dt model)
        {
            try
            {
                // This action is routed to LabRequestUpdate and runs the update procedure with the
                // same LabRequest_dt shape as Insert.
                DapperHelper.ExecuteStoredProcedure("sp_LabRequestUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string str_Message = ex.Message.ToString();
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = str_Message }));
            }
        }


        [HttpGet]
        [Route("api/HMIS/LabRequestGet")]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // The anonymous object takes its property name from the variable hospid, and that
                // name becomes the procedure parameter name. Renaming the action argument
                // therefore changes both the query string key and the parameter sent.
                var model = DapperHelper.QueryStoredProcedure<LabRequest_dt>("sp_LabRequestGet", new { hospid }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string str_Message = ex.Message.ToString();
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = str_Message }));
            }
        }
    }
}
