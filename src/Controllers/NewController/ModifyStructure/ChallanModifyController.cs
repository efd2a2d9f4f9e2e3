/*
 * Exposes one GET endpoint that creates a ChallanModify object and calls seven of its methods in a
 * fixed order, returning a bodiless 200 once all of them return. The first exception stops the
 * remaining calls and becomes a 500 carrying its message, and this controller does not undo calls
 * that already ran.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure
{
    public class ChallanModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/Challan")]
        public IHttpActionResult Get()
        {
            try
            {
                var obj = new ChallanModify();

                obj.challanParty();

                obj.ChallanMdCodeSelect();

                obj.StbalSelectByMdcode();

                obj.StbalSelectByDate();

                obj.ChallanInsert();

                obj.ChallanSelectByDate();

                obj.ChallanSelectByInvno();

                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }
        }
    }
}
