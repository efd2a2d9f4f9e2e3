/*
 * Reads and writes lab detail rows through two procedure calls on api/labdetail. GET filters by
 * service id and search text, and POST sends the whole body to a single insert-or-update
 * procedure. Both turn any exception into a 500 carrying success = false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Lab;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    /// <summary>
    /// * Method - GET
    /// * route - /api/labdetail
    /// * Parameters - servid , search
    ///
    /// </summary>
    public class LabDetailController : ApiController
    {
        [HttpGet]
        [Route("api/labdetail")]
        public IHttpActionResult Get(int servid = 0, string search = "")
        {
            try
            {

                List<LabDetail_dt> result = DapperHelper.QueryStoredProcedure<LabDetail_dt>("sp_labdetailSelect", new { servid, search }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }

        }

        [HttpPost]
        [Route("api/labdetail")]
        public IHttpActionResult Post(LabDetailInsert_dt model)
        {
             
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_LabDetailInsertUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }


        }
    }
}
