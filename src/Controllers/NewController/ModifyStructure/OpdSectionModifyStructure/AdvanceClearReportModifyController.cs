/*
 * Serves GET api/ModifyStructure/AdvanceClearReportModify by calling
 * AdvanceClearReportModify.DropProc and then AdvanceClearReportSelect, in that order, and answers
 * Ok.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class AdvanceClearReportModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/AdvanceClearReportModify")]
        public IHttpActionResult Get()
        {
            try
            {
                AdvanceClearReportModify m = new AdvanceClearReportModify();
                {
                    m.DropProc();
                    m.AdvanceClearReportSelect();
                }

                return Ok();
            }
            catch (Exception ex)
            {
                // An exception escaping either call becomes HTTP 500 with success false and its
                // message.
                String exception = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exception }));
            }
        }
    }
}
