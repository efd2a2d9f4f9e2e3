/*
 * Stores and lists defaulter slips through stored procedures. The two POST actions hand the
 * body-bound model to the write helper with a procedure name, and the GET action returns the rows
 * read for one hospital id. No state is kept between requests. Each action turns any exception
 * into a 500 response whose JSON body holds success false and the exception text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.DefaulterSlip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class DefaulterSlipController : ApiController
    {
        [HttpPost]
        [Route("api/HMIS/DefaulterInfoInsert")]
        public IHttpActionResult Insert(DefaulterSlip_dt model)
        {
            try
            {

                // The whole posted model is the parameter object, so its properties must line up
                // with what the insert procedure reads.
                DapperHelper.ExecuteStoredProcedure("sp_DefaulterInfoInsert", model);

                // Success is a bare 200 with no body, so the caller gets nothing back, such as a
                // new key, from the insert.
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        /// <summary>
        /// Update binds a different model type from Insert, so the update payload need not have the
        /// insert shape.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/DefaulterInfoUpdate")]
        public IHttpActionResult Update(DefaulterUpdateSlip_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DefaulterInfoUpdate", model);

                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/DefaulterInfoGet")]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // hospid comes from the query string and is the only value passed to the
                // procedure.
                IEnumerable<DefaulterSlip_dt> ds = DapperHelper.QueryStoredProcedure<DefaulterSlip_dt>("sp_DefaulterInfoGet", new { hospid });
                // ToList forces enumeration inside the try, so a failure while reading rows still
                // reaches the catch, if the sequence is lazy, instead of surfacing during
                // serialization.
                var respose = ds.ToList();
                return Ok(respose);

            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));

            }
        }
    }
}
