/*
 * Runs four SharedModify methods in order on one new instance for a GET request, starting with
 * DropProc, and answers 200 with no body once all return.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.SharedModifyStrtucture
{
    public class SharedModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/Shared")]
        public IHttpActionResult Shared()
        {
            try
            {
                SharedModify obj = new SharedModify();
                obj.DropProc();
                obj.modifyStructureHistoryCreate();
                obj.MaxCode();
                obj.BarCodeMax();
                return Ok();
            }
            catch (Exception ex)
            {
                // A throw at any step lands here, so later steps never run and the caller sees
                // only the message in a 500 body with success set to false.
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }
        }
    }
}
