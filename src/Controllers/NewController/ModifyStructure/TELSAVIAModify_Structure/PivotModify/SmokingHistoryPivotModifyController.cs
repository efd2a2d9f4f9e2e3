/*
 * GET endpoint that creates a SmokingHistoryPivotModify, calls SmokingHistoryView and then
 * SmokingHistoryPivot on it, and returns 200 OK once both calls have returned without throwing.
 */
using belmedor.api.Belmedor.Helpers;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure.PivotModify
{
    public class SmokingHistoryPivotModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/SmokingHistoryPivot")]
        public IHttpActionResult Get()
        {
            var smokingHistoryModify = new SmokingHistoryPivotModify();
            smokingHistoryModify.SmokingHistoryView();
            smokingHistoryModify.SmokingHistoryPivot();

            return Ok();
        }
    }
}
