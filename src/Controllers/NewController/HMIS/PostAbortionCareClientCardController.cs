/*
 * Provides insert, update and hospid-filtered listing of PACDetails_dt records, with each action
 * wrapping a single DapperHelper stored-procedure call. Insert and update take the same model. A
 * successful write returns an empty 200, while any exception becomes a 500 with status false and
 * the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.PostAbortionCareClientCard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class PostAbortionCareClientCardController : ApiController
    {
        [HttpPost]
        [Route("api/HMIS/PACDetailsInsert")]
        public IHttpActionResult Insert(PACDetails_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<PACDetails_dt>("sp_PACDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        /// <summary>
        /// Posting to the update route runs a different procedure on the same model, so the posted
        /// object must carry whatever identifies the existing row.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/PACDetailsUpdate")]
        public IHttpActionResult Update(PACDetails_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<PACDetails_dt>("sp_PACDetailsUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/PACDetailsGet")]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // The procedure called is sp_PACDetailsSelctByHospid, which is not named after the
                // route, so a database search for PACDetailsGet will not find it.
                List<PACDetails_dt> ld = DapperHelper.QueryStoredProcedure<PACDetails_dt>("sp_PACDetailsSelctByHospid", new { hospid = hospid }).ToList();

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
