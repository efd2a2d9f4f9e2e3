/*
 * Handles a GET on api/ModifyStructure/telsavia/QolSurvey by calling six QolSurveyModify methods
 * in order: the three detail ones first, then the three Temp ones.
 */
using belmedor.api.Belmedor.Helpers;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    public class QolSurveyModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/QolSurvey")]
        public IHttpActionResult Get()
        {
            QolSurveyModify procedureModify = new QolSurveyModify();

            procedureModify.QolSurveyDetailInsert();
            procedureModify.QolSurveyDetailSelect();
            procedureModify.QolSurveyDetailDelete();
            procedureModify.TempQolSurveyDetailInsert();
            procedureModify.TempQolSurveyDetailBulkInsert();
            procedureModify.TempQolSurveyDetailDelete();

            // OK is sent only once all six calls have returned; an exception from any of them ends
            // the request first.
            return Ok();
        }
    }
}
