/*
 * GET endpoint that creates an OcularInvestigationDetailPivotModify, calls OcularInvView and then
 * OcularInvPivot on it, and returns 200 OK once both calls have returned.
 */
using belmedor.api.Belmedor.Helpers;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure.PivotModify
{
    public class OcularInvDetailPivotModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/OcularInvestigationPivot")]
        public IHttpActionResult Get()
        {
            var miscModify = new OcularInvestigationDetailPivotModify();
            miscModify.OcularInvView();
            miscModify.OcularInvPivot();

            return Ok();
        }
    }
}
