/*
 * Runs a fixed series of setup calls on a DatatypeModify object and then on a LabTestDetailModify
 * object when this GET route is requested. It returns 200 OK only if every call finishes. If any
 * call throws, the remaining calls are skipped and the response is 500 carrying a Message built
 * from false and the exception text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.LaboratoryModifyStructure.Catalogue;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.LaboratoryModifyStructure
{
    public class LaboratoryModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/Laboratory/All")]
        public IHttpActionResult Lab() 
        {
            try
            {
                DatatypeModify dtm = new DatatypeModify();
                // On each object, DropProc is called before that object's other methods, so that
                // order is kept when adding or reordering calls.
                dtm.DropProc();
                dtm.DatatypeInsert();dtm.DatatypeUpdate();dtm.Datatype1Insert();dtm.Datatype1Update();

                LabTestDetailModify ltdm = new LabTestDetailModify();
                ltdm.DropProc();
                ltdm.ServiceSelectForLab(); ltdm.DatatypeSelect(); ltdm.Datatype1Select(); ltdm.LabDetailGet(); ltdm.LabDetailInsert();ltdm.LabDetailUpdate();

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
