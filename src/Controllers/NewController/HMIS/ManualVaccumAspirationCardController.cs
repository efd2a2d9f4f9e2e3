/*
 * Lets clients insert, update and list MVAbortion_dt records, with each action forwarding to one
 * stored procedure through DapperHelper. Insert and update accept the same model and differ only
 * in the procedure they call, so whatever tells a new row from an existing one must travel inside
 * the model. Any exception becomes a 500 response whose JSON body has status false and the
 * exception message.
 */
using belmedor.api.Belmedor.Models.NewModels.HMIS.ManualVaccumAspirationCard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class ManualVaccumAspirationCardController : ApiController
    {
        [HttpPost]
        [Route("api/HMIS/MVAAbortionInsert")]
        public IHttpActionResult MVAInsert(MVAbortion_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<MVAbortion_dt>("sp_MVAAbortionInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        /// <summary>
        /// Update is exposed as POST rather than PUT, so clients call it with the same verb as
        /// insert.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/MVAAbortionUpdate")]
        public IHttpActionResult MVAUpdate(MVAbortion_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<MVAbortion_dt>("sp_MVAAbortionUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/MVAAbortionGet")]
        public IHttpActionResult MVAGet(int hospid)
        {
            try
            {
                // hospid comes from the query string, and ToList reads all rows inside the try so
                // that a failure while reading is still caught.
                List<MVAbortion_dt> ld = DapperHelper.QueryStoredProcedure<MVAbortion_dt>("sp_MVAAbortionGet", new { hospid = hospid }).ToList();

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
