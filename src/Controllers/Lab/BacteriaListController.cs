/*
 * Lists bacteria and saves a bacteria entry through two procedure calls on the same path, GET for
 * the list and POST for the save. Both catch any exception and reply 500 with success = false and
 * the exception message. The POST replies 200 with no body.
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
    public class BacteriaListController : ApiController
    {
        [HttpGet]
        [Route("api/BacteriaList")]
        public IHttpActionResult Get()
        {
            try
            {
                // No parameters are passed, so this action does no filtering and the client gets
                // the whole set the procedure returns. ToList forces enumeration inside the try,
                // so an error raised while reading rows still reaches the catch.
                List<bacteriaselect_dto> result = DapperHelper.QueryStoredProcedure<bacteriaselect_dto>("sp_bacteriaSelect").ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }

        [HttpPost]
        [Route("api/BacteriaList")]
        public IHttpActionResult Post(bacteriaInsert_dto model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_BiacteriaSetup", model);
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
