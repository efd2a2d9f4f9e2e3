/*
 * Exposes a GET endpoint that runs a fixed sequence of calls on one OpdBillingModify object and
 * reports either success or the message of the first exception thrown.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class OpdBillingModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/OpdBillingModify")]
        public IHttpActionResult Get()
        {
            try
            {
                // One instance is shared by every step below, so any state it keeps carries from
                // one call to the next.
                OpdBillingModify opdBillingModifyObject = new OpdBillingModify();

                // The calls run strictly in this order, and an exception in any of them skips all
                // later ones; this method does nothing to undo steps that already finished.
                opdBillingModifyObject.DropProc();
                opdBillingModifyObject.CreateTable();
                opdBillingModifyObject.ReceiptInsert();
                opdBillingModifyObject.OpdbillInfoInsert();
                opdBillingModifyObject.TmpOpdRecSelect();
                opdBillingModifyObject.TmpopdrecDelete();
                opdBillingModifyObject.TmpOpdRecInsert();
                opdBillingModifyObject.TmpOpdRecUpdate();
                opdBillingModifyObject.OpdbillInsert();
                opdBillingModifyObject.OpdBillInsertNew();
                opdBillingModifyObject.TmpOpdRecSum();
                opdBillingModifyObject.TmpOpdRecDeleteById();
                opdBillingModifyObject.TmpOpdRecDeleteByUserId();
                opdBillingModifyObject.OpdRecPostAuto();
                opdBillingModifyObject.PanelRecPostAuto();
                opdBillingModifyObject.TestReqPostAuto();
                opdBillingModifyObject.OpdbillAllInsert();
                opdBillingModifyObject.OPDBillPrintById();
                opdBillingModifyObject.ChangeInsert();
                // Returns 200 with no body only when all nineteen calls return without throwing.
                return Ok();
            }
            catch (Exception exception)
            {
                var error = exception.Message;
                // Only the exception's message is sent, as a 500 response whose body has status
                // set to false.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }
    }
}
