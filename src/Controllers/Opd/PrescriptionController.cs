/*
 * Saves a prescription and searches prescriptions. The insert posts a PrescriptionInsert_dt whose
 * properties become the procedure's parameters. The search sends a date range with optional
 * prescription number and free-text filters, and returns rows typed as PrescriptionSelect_dt.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class PrescriptionController : ApiController
    {
        [HttpPost]
        [Route("api/PrescriptionInsert")]
        public IHttpActionResult PrescriptionInsert(PrescriptionInsert_dt model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_PrescriptionInsert", model);
            return Ok();
        }

        [HttpGet]
        [Route("api/PrescriptionSelect")]
        public IHttpActionResult PrescriptionSelect(DateTime init, DateTime final, string prescription_no = "", string search = "")
        {
            var item = DapperHelper.QueryStoredProcedure<PrescriptionSelect_dt>("sp_prescriptionselect", new { init, final, prescription_no, search });
            return Ok(item);
        }
        /// <summary>
        /// Carries the insert parameters: ids for the firm, user, service, patient, referer and
        /// consultant, plus timing, follow-up and diagnosis code.
        /// </summary>
        public class PrescriptionInsert_dt
        {

            public string prescription_no { get; set; }
            public string inv_no { get; set; }
            public int firm { get; set; }
            public string fy { get; set; }
            public int userid { get; set; }
            public DateTime ddate { get; set; }
            public string billtime { get; set; }
            public int servid { get; set; }
            public int hospid { get; set; }
            public int refid { get; set; }
            public int consid { get; set; }
            public int ageday { get; set; }
            public string contact { get; set; }
            public string note { get; set; }

            /// <summary>
            /// Both follow-up fields are non-nullable. If they are omitted, followupdays is sent as
            /// 0 and followup_date as DateTime.MinValue.
            /// </summary>
            public int followupdays { get; set; }

            public DateTime followup_date { get; set; }
            public string icdcode { get; set; }
            public string admission_id { get; set; }
        }

        /// <summary>
        /// A search row holds the stored prescription fields plus display values joined in by the
        /// procedure: patient name, BS date, disease, consultant and referer names.
        /// </summary>
        public class PrescriptionSelect_dt
        {
            public string prescription_no { get; set; }
            public string pname { get; set; }
            public string bs_date { get; set; }
            public string inv_no { get; set; }
            public int firm { get; set; }
            public string fy { get; set; }
            public int userid { get; set; }
            public DateTime ddate { get; set; }
            public string billtime { get; set; }
            public int servid { get; set; }
            public int hospid { get; set; }
            public int ageday { get; set; }
            public string contact { get; set; }
            public string note { get; set; }

            public int followupdays { get; set; }

            public DateTime followup_date { get; set; }
            public string icdcode { get; set; }
            public string admission_id { get; set; }
            public string disease { get; set; }
            public int consid { get; set; }
            public string consultant { get; set; }
            public int refid { get; set; }
            public string referer { get; set; }
        }
    }
}
