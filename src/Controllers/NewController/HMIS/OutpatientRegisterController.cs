/*
 * Records outpatient register entries and serves four date-range reports from stored procedures.
 * One POST action passes the posted entry to a combined insert-or-update procedure. Each GET
 * action binds init and final from the query string, passes them to its own report procedure and
 * returns the rows as a list. Any exception becomes a 500 whose JSON body has success false and
 * the exception message. The only link between the actions is the data the procedures share.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.OutpatientRegister;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class OutpatientRegisterController : ApiController
    {
        [HttpPost]
        [Route("api/HMIS/OpdRegisterInsertUpdate")]
        public IHttpActionResult OpdInsert(OutpatientRegister_dt model)
        {
            try
            {
                // The controller makes no choice between insert and update. That choice rests with
                // the procedure and the fields of the posted model.
                DapperHelper.ExecuteStoredProcedure("sp_HMISOpdRegisterInsertUpdate", model);
                // The reply is 200 with no body, so the caller cannot tell from it whether a row
                // was added or changed.
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/OpdRegisterSelect")]
        public IHttpActionResult OpdGet(DateTime init, DateTime final)
        {
            try
            {
                // Rows come back as OutpatientRegisterGet_dt, not the posted type, so the read
                // shape can differ from what is written.
                IEnumerable<OutpatientRegisterGet_dt> ds = DapperHelper.QueryStoredProcedure<OutpatientRegisterGet_dt>("sp_HMISOpdRegisterSelect", new { init, final });
                // Listing inside the try keeps row-reading failures in the catch.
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
        [Route("api/HMIS/EthinicReport")]
        public IHttpActionResult EthinicReport(DateTime init, DateTime final)
        {
            try
            {
                // The ethnic breakdown takes the same init and final pair as every other report
                // here.
                IEnumerable<HMISEthinicReport_dt> ds = DapperHelper.QueryStoredProcedure<HMISEthinicReport_dt>("sp_HMISEthinicReport", new { init, final });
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
        [Route("api/HMIS/ProbableTuberculosisReport")]
        public IHttpActionResult TB(DateTime init, DateTime final)
        {
            try
            {
                // The probable tuberculosis report uses the same range parameters. Only its
                // procedure and row type differ.
                IEnumerable<HMISProbableTuberculosis_dt> ds = DapperHelper.QueryStoredProcedure<HMISProbableTuberculosis_dt>("sp_ProbableTuberculosisReport", new { init, final });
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
        [Route("api/HMIS/FreeServiceReport")]
        public IHttpActionResult Free(DateTime init, DateTime final)
        {
            try
            {
                // Free-service rows bind to HMISFreeServiceReport. The range arrives as given, so
                // its meaning is left to the procedure.
                IEnumerable<HMISFreeServiceReport> ds = DapperHelper.QueryStoredProcedure<HMISFreeServiceReport>("sp_HMISFreeServiceReport", new { init, final });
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
