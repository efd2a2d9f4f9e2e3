/*
 * Handles a GET on api/ModifyStructure/telsavia/PastEyeHistory by calling six PastEyeHistoryModify
 * methods in order: the three detail ones first, then the three Temp ones.
 */
using belmedor.api.Belmedor.Helpers;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    public class PastEyeHistoryModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/PastEyeHistory")]
        public IHttpActionResult Get()
        {
            PastEyeHistoryModify procedureModify = new PastEyeHistoryModify();

            procedureModify.PastEyeHistoryDetailsInsert();
            procedureModify.PastEyeHistoryDetailsSelect();
            procedureModify.PastEyeHistoryDetailsDelete();
            procedureModify.TempPastEyeHistoryDetailsInsert();
            procedureModify.TempPastEyeHistoryDetailsBulkInsert();
            procedureModify.TempPastEyeHistoryDetailsDelete();

            // OK is sent only once all six calls have returned; an exception from any of them ends
            // the request before this line.
            return Ok();
           
        }
    }
}
