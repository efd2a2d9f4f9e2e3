/*
 * GET endpoint that creates a VisionAndRefractionPivotModify, calls VisionRefractionDetailsView
 * and then VisionRefractionPivot on it, and returns 200 OK once both calls have returned without
 * throwing.
 */
using belmedor.api.Belmedor.Helpers;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure.PivotModify
{
    public class VisionAndRefractionPivotModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/VisionAndRefractionPivot")]
        public IHttpActionResult Get()
        {
            var visionAndRefractionModify = new VisionAndRefractionPivotModify();
            visionAndRefractionModify.VisionRefractionDetailsView();
            visionAndRefractionModify.VisionRefractionPivot();

            return Ok();
        }
    }
}
