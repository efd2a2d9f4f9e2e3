/*
 * Accepts a posted user id, user name and report name and passes them unchanged to
 * ReportGenerateCode.ReportCode. Whatever that call returns is sent back as the code property of a
 * JSON object.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Models;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers
{
    public class ReportCodeController : ApiController
    {
        [HttpPost]
        [Route("api/ReportCode")]
        public IHttpActionResult Post(ReportCodeDt model)
        {
            ReportGenerateCode generateReport = new ReportGenerateCode();
            var reportgeneratehideCode = generateReport.ReportCode(model.userid, model.username, model.reportname);

            return Ok(new { code = reportgeneratehideCode });

        }

        /// <summary>
        /// Request body bound from the POST. Its three properties map one-to-one onto the arguments
        /// of ReportCode.
        /// </summary>
        public class ReportCodeDt
        {
            public int userid { get; set; }
            public string username { get; set; }
            public string reportname { get; set; }
        }


    }
}
