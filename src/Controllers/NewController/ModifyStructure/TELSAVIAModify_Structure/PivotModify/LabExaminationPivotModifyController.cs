/*
 * Exposes a GET endpoint that creates a LabExaminationPivotModify, calls its view step and then
 * its pivot step, and answers Ok once both calls return.
 */
using belmedor.api.Belmedor.Helpers;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure.PivotModify
{
    public class LabExaminationPivotModifyController:ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/LabExaminationPivot")]
        public IHttpActionResult Get()
        {
            LabExaminationPivotModify _obj = new LabExaminationPivotModify();
            _obj.LabExaminationView();
            _obj.LabExaminationPivot();
            return Ok();
        }
    }
}
