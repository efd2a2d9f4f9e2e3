/*
 * Exposes a GET endpoint that calls PrescriptionGenerateListModify's DropProc, GetConsultant and
 * GetPrescriptionList in that order.
 */
using belmedor.api.Belmedor.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class PrescriptionGenerateListModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/PrescriptionGenerateListModify")]
        public IHttpActionResult Get()
        {
            // Those three methods catch their own SQL errors, so a failed step is logged and the
            // endpoint normally still returns 200.
            try
            {
                PrescriptionGenerateListModify md = new PrescriptionGenerateListModify();
                md.DropProc();
                md.GetConsultant();
                md.GetPrescriptionList();
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, err)));
            }

        }
    }
}
