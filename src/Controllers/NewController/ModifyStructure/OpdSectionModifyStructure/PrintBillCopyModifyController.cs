/*
 * Runs a fixed series of calls on one PrintBillCopyModify object on a GET request: DropProc first,
 * then four select methods, then the OpdBill update. The first exception stops the series and
 * becomes a 500 response carrying a Message of false and its text. Otherwise the result is 200 OK.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class PrintBillCopyModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/PrintBillCopyModify")]
        public IHttpActionResult Get() 
        {
            try
            {
                PrintBillCopyModify PBCM = new PrintBillCopyModify();
                // DropProc runs before the other methods, and the update comes last; keep that
                // order if calls are added.
                PBCM.DropProc();
                PBCM.OpdbillSelect();
                PBCM.OpdrecSelect();
                PBCM.CopyReceiptSelect();
                PBCM.CopyPanelRecSelect();
                PBCM.PrintBillCopyOpdBillUpdate();
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

    }
}
