/*
 * Writes a test note, remark or footnote to one of several records, choosing the procedure from
 * the tablename sent in the body. One request class carries the fields for every target, and each
 * branch forwards only the subset its procedure takes. For example, OPDBILL sends only inv_no and
 * footer.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class LabRemarksFootnoteUpdateController : ApiController
    {

        public class lab_opdbill_dt
        {
            public string tablename { get; set; }
            public string inv_no { get; set; }
            public int servid { get; set; }
            public string testnote { get; set; }
            public int sn { get; set; }
            public string remarks { get; set; }
            public string fieldname { get; set; }
            public string footer { get; set; }
        }

        #region LabReportEntryUpdate
        [HttpPost]
        [Route("api/LabRemarksFootnoteUpdate/")]
        public IHttpActionResult Post(lab_opdbill_dt model)
        {
            try
            {
                // These are separate, exact, case-sensitive string comparisons, so "opdrec"
                // matches nothing. A tablename that matches none of them runs no procedure and
                // still returns 200. A null body makes model.tablename throw inside the try, which
                // gives a 500.
                if (model.tablename == "OPDREC")
                {
                    DapperHelper.ExecuteStoredProcedure("sp_OpdrecTestNoteUpdate", new { model.inv_no, model.servid, model.testnote });
                }
                if (model.tablename == "TESTREQ")
                {
                    DapperHelper.ExecuteStoredProcedure("sp_TestReqRemarksUpdate", new { model.inv_no, model.sn, model.remarks, model.fieldname });
                }
                // TESTREQ1 calls the same procedure with the same parameters as TESTREQ. Both pass
                // fieldname along with the remark.
                if (model.tablename == "TESTREQ1")
                {
                    DapperHelper.ExecuteStoredProcedure("sp_TestReqRemarksUpdate", new { model.inv_no, model.sn, model.remarks, model.fieldname });
                }
                if (model.tablename == "OPDBILL")
                {
                    DapperHelper.ExecuteStoredProcedure("sp_OpdbillFootNoteUpdate", new { model.inv_no, model.footer });
                }
                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion 


    }
}
