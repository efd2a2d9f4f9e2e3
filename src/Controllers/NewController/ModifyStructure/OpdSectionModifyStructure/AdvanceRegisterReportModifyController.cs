/*
 * Exposes a GET endpoint that recreates sp_AdvanceRegSelect by calling DropProc and then
 * AdvanceRegisterReportSelect. Both methods catch their own exceptions, so a failed drop or create
 * still answers 200 OK. Only other exceptions, such as one from the constructor, reach the 500
 * branch.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class AdvanceRegisterReportModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/AdvanceRegisterReportModify")]
        public IHttpActionResult Get()
        {
            try
            {
                var obj = new AdvanceRegisterReportModify();
                obj.DropProc();
                obj.AdvanceRegisterReportSelect();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, msg)));
            }
        }
    }
}
