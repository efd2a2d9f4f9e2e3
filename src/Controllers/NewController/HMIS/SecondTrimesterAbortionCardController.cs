/*
 * Handles second trimester abortion card records and misoprostol dose records, each with insert,
 * update and get routes under api/HMIS. Every action makes a single DapperHelper call to one named
 * stored procedure and returns its outcome directly. POST actions bind the model from the body and
 * return an empty 200 when the call does not throw. GET actions filter by hospid from the query
 * string and return the rows as a JSON array. Any exception is turned into a 500 response carrying
 * success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.SecondTrimesterAbortionCard;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using static Dapper.SqlMapper;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class SecondTrimesterAbortionCardController : ApiController
    {
        [HttpPost]
        [Route("api/HMIS/SecondTrimesterAbortionInsert")]

        public IHttpActionResult SecondTriInsert(SecondTrimester_dt model)
        {
            try
            {
                // No return value or affected row count is checked. A procedure that inserts
                // nothing still yields 200.
                DapperHelper.ExecuteStoredProcedure("sp_SecondTrimesterAbortionInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpPost]
        [Route("api/HMIS/SecondTrimesterAbortionUpdate")]

        public IHttpActionResult SecondTriUpdate(SecondTrimester_dt model)
        {
            try
            {
                // Insert and update take the same SecondTrimester_dt type, so the record being
                // updated is identified only through values carried in the model.
                DapperHelper.ExecuteStoredProcedure("sp_SecondTrimesterAbortionUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/SecondTrimesterAbortionGet")]

        public IHttpActionResult Get(int hospid)
        {
           try
            {
                // ToList reads every row before Ok wraps the list, so errors while reading fall
                // into this catch and return 500.
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<SecondTrimester_dt>("sp_SecondTrimesterAbortionGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        [HttpPost]
        [Route("api/HMIS/MisoprostolDosesInsert")]

        public IHttpActionResult DosesInsert(MisoprostolDoses_dt model)
        {
            try
            {
                // Dose records use their own model and procedures, separate from the abortion
                // card, and nothing here links a dose to a card.
                DapperHelper.ExecuteStoredProcedure("sp_MisoprostolDosesInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpPost]
        [Route("api/HMIS/MisoprostolDosesUpdate")]

        public IHttpActionResult DosesUpdate(MisoprostolDoses_dt model)
        {
            try
            {
                // Posting to this route with an insert-shaped body still runs the update
                // procedure. The route, not the body, decides which procedure is called.
                DapperHelper.ExecuteStoredProcedure("sp_MisoprostolDosesUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/MisoprostolDosesGet")]

        public IHttpActionResult DosesGet(int hospid)
        {
            try
            {
                // Returns every dose row the procedure yields for hospid. For example, hospid=3
                // with no rows gives status 200 and an empty array.
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<MisoprostolDoses_dt>("sp_MisoprostolDosesGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }



    }
}
