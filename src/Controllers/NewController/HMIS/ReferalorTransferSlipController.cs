/*
 * Handles two slip kinds, refer slips and refer-return slips, each with an insert and a
 * per-hospital read. The POST actions pass the posted model to its insert procedure. The GET
 * actions pass hospid from the query string and return the rows as a list. Each slip kind reads
 * back the same type it posts. Every action maps any exception to a 500 carrying success false and
 * the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.ReferalorTransferSlip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class ReferalorTransferSlipController : ApiController
    {
        [HttpPost]
        [Route("api/HMIS/ReferSlipInsert")]
        public IHttpActionResult Insert(ReferSlip_dt model)
        {
            try
            {

                // The posted refer slip is the parameter object as a whole. The reply carries no
                // data beyond success.
                DapperHelper.ExecuteStoredProcedure("sp_ReferSlipInsert", model);

                // Callers wanting the stored slip must call ReferSlipGet afterwards, since no body
                // is returned here.
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/ReferSlipGet")]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // hospid is the only filter sent. How rows are chosen and ordered is up to the
                // procedure.
                IEnumerable<ReferSlip_dt> ds = DapperHelper.QueryStoredProcedure<ReferSlip_dt>("sp_ReferSlipGet", new { hospid });
                // ToList forces the read inside the try.
                var response = ds.ToList();
                return Ok(response);
            }
            catch (Exception ex)
            {
                string message = ex.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpPost]
        [Route("api/HMIS/ReferReturnSlipInsert")]
        public IHttpActionResult ReturnInsert(ReferReturnSlip_dt model)
        {
            try
            {
                // Return slips use their own model and procedure, separate from refer slips.
                DapperHelper.ExecuteStoredProcedure("sp_ReferReturnSlipInsert", model);

                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/ReferReturnSlipGet")]
        public IHttpActionResult ReturnGet(int hospid)
        {
            try
            {
                // Reads back ReferReturnSlip_dt rows for the hospital, matching the type written
                // by ReturnInsert.
                IEnumerable<ReferReturnSlip_dt> ds = DapperHelper.QueryStoredProcedure<ReferReturnSlip_dt>("sp_ReferReturnSlipGet", new { hospid });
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
