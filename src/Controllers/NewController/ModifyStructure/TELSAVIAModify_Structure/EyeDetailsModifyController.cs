/*
 * Two GET endpoints that install stored procedures for eye clinic details tables. Each builds one
 * installer object, calls its six methods (insert, select and delete for the main table; insert,
 * bulk move and delete for the staging table), then answers 200 OK.
 */
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    /// <summary>
    /// Starts the two eye clinic installs that had no endpoint (CommonEyeProblem and
    /// OcularExamModify), on the routes their pivots' installs name (.../CommonEyeProblemPivot,
    /// .../OcularExaminationPivot).
    /// </summary>
    public class EyeDetailsModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/CommonEyeProblem")]
        public IHttpActionResult CommonEyeProblem()
        {
            CommonEyeProblem m = new CommonEyeProblem();
            m.CommonEyeProblemDetailInsert(); m.CommonEyeProblemDetailSelect(); m.CommonEyeProblemDetailDelete();
            m.TempCommonEyeProblemDetailInsert(); m.TempCommonEyeProblemDetailBulkInsert(); m.TempCommonEyeProblemDetailDelete();
            // Ok is returned only after all six calls have returned.
            return Ok();
        }

        [HttpGet]
        [Route("api/ModifyStructure/telsavia/OcularExamination")]
        public IHttpActionResult OcularExamination()
        {
            // Same six-call sequence as CommonEyeProblem, run on OcularExamModify.
            OcularExamModify m = new OcularExamModify();
            m.OcularExamDetailInsert(); m.OcularExamDetailSelect(); m.OcularExamDetailDelete();
            m.TempOcularExamDetailInsert(); m.TempOcularExamDetailBulkInsert(); m.TempOcularExamDetailDelete();
            return Ok();
        }
    }
}
