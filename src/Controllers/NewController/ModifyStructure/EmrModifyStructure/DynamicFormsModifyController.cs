/*
 * Offers one GET endpoint that runs eight calls in fixed order on one new DynamicFormsModify, from
 * DropProc to DischargeSheetNote, and replies 200 when all of them return.
 */
using belmedor.api.Belmedor.Models.NewModels.EmrModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.EmrModifyStructure
{
    public class DynamicFormsModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/DynamicForms")]
        public IHttpActionResult DynamicForms()
        {
            try
            {
                DynamicFormsModify dm = new DynamicFormsModify();
                dm.DropProc();
                // The first throw stops the chain: if the third call throws, the first two have
                // already run and nothing here undoes them.
                dm.DynamicFormsInsertOrUpdate();
                dm.DynamicFormsGet();
                dm.DynamicFormsDelete();
                dm.DynamicFormGroupInsert();
                dm.DynamicFormGroupGet();
                dm.DynamicFormGroupDelete();
                dm.DischargeSheetNote();

                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                // Any failure becomes a 500 with status false and the message.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = errorMessage }));
            }
        }
    }
}
