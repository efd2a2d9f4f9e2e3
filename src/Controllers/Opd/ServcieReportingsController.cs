/*
 * Saves service test reports behind a license gate. Post checks the COMPANY1 config value with
 * License.LicenseCheck. Without a valid license, it counts TestReporting rows and allows the
 * insert-or-update only while that count is at most 1000. Complete marks a single report, chosen
 * by sn, through its own procedure.
 */
using belmedor.api.Belmedor.Models.opd;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Functions;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class ServcieReportingsController : ApiController
    {
        [HttpPost]
        [Route("api/ServcieReportings")]
        public IHttpActionResult Post(ServiceReporting model)
        {
            int count = 0;
            string value = ConfigValues.ConfigValue("COMPANY1");
            bool lesencce = License.LicenseCheck(value);
            if (!lesencce)
            {
                count = DapperHelper.QuerySqlStatment<int>(@"select count(*) From TestReporting ").FirstOrDefault();
            }
           

            // Count stays 0 when licensed. When unlicensed, 1000 existing rows still allow the
            // save but 1001 gives "Demo Expired". Both outcomes answer 200 OK, so callers must
            // read the string body.
            if (lesencce || count <= 1000)
            {

                DapperHelper.ExecuteStoredProcedure("sp_TestReportingInsertUpdate", model);
                return Ok("Sucess");

            }
            else
            {
              return Ok("Demo Expired");
            }
        }
        [HttpPost]
        [Route("api/ServcieReportings/Complete")]
        public IHttpActionResult Complete(int sn)
        {
            DapperHelper.ExecuteStoredProcedure("sp_TestReportingCompleteUpdate", new { sn = sn });
            return Ok();
        }
    }
}
