/*
 * Exposes two POST routes that each mark lab entries as done by running one stored procedure. One
 * works on an invoice as a whole and the other on a single service of that invoice. An exception
 * becomes a 500 response with success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class LabReportEntryVerifyController : ApiController
    {
        [Route("api/LabReportEntryVerify/All")]
        [HttpPost]
        public IHttpActionResult Post(LabVerify_dt model)
        {
            try
            {
                var control = "";
                if (control == "YES")
                {
                    // These are the same two done-update procedures that LabEntryVerify chooses
                    // between, where the first form also sends grpid.
                    DapperHelper.ExecuteStoredProcedure("sp_opdrecDoneAllUpdateById1New", new {model.inv_no,model.userid,model.grpid});
                }
                else
                {
                    DapperHelper.ExecuteStoredProcedure("sp_opdrecDoneAllUpdateByIdNew", new { model.inv_no, model.userid });
                }
                return Ok();
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }

        [Route("api/LabReportEntryVerify/Service")]
        [HttpPost]
        public IHttpActionResult PostService(LabVerify1_dt model)
        {
            try
            {
                // servid narrows the done update to one service of the invoice, and userid is
                // passed alongside it.
                DapperHelper.ExecuteStoredProcedure("sp_opdrecDoneUpdateByIdNew",new { model.inv_no,model.servid,model.userid});
                return Ok();
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }
        /// <summary>
        /// Fields missing from the JSON body bind to null or 0.
        /// </summary>
        public class LabVerify_dt { 
            public string inv_no { get; set; }
            public int userid { get; set; }
            public int grpid { get; set; }
        }

        public class LabVerify1_dt
        {
            public string inv_no { get; set; }
            public int userid { get; set; }
            public int servid { get; set; }
        }

    }
}
