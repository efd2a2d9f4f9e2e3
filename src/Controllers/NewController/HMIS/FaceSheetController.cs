/*
 * Exposes HTTP endpoints that write face-sheet and face-sheet treatment records through named
 * stored procedures and read them back filtered by hospid. Every action passes straight through to
 * DapperHelper: a POST body is bound to a model and handed over whole as the procedure's
 * parameters, and a GET passes an anonymous object with a single hospid member. No validation or
 * mapping happens here, so any rules about the data live in the procedures. Every failure becomes
 * the same 500 response carrying the exception message.
 */
using belmedor.api.Belmedor.Models.NewModels.HMIS.FaceSheet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Net.Http;
using System.Net;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class FaceSheetController : ApiController
    {
        /// <summary>
        /// Success returns 200 with no body, so callers must rely on the status code; only failures
        /// carry the status/message JSON.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/FaceSheetInsert")]
        public IHttpActionResult FaceSheet(FaceSheet_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<FaceSheet_dt>("sp_FaceSheetInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/FaceSheetDetailsGet")]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // hospid binds from the query string, and an empty result set comes back as an
                // empty JSON array.
                List<FaceSheet_dt> ld = DapperHelper.QueryStoredProcedure<FaceSheet_dt>("sp_FaceSheetDetailsGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpPost]
        [Route("api/HMIS/FaceSheetTreatmentInsert")]
        public IHttpActionResult FSTreatment(FaceSheetTreatment_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<FaceSheetTreatment_dt>("sp_FaceSheetTreatmentInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/FaceSheetTreatmentDetailsGet")]
        public IHttpActionResult FaceSheetGet(int hospid)
        {
            try
            {
                // This is the same read pattern as the face-sheet query, run against the treatment
                // procedure and model.
                List<FaceSheetTreatment_dt> ld = DapperHelper.QueryStoredProcedure<FaceSheetTreatment_dt>("sp_FaceSheetTreatmentDetailsGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
    }
}
