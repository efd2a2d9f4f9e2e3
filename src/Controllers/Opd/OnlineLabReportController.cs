/*
 * Looks up online lab report rows matching both an invoice number and a mobile number, and returns
 * them as a list.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OnlineLabReportController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get(string invoiceno, string mobile)
        {
            var list = DapperHelper.QueryStoredProcedure<OnlineLabReport>("sp_Online_LabReportSelect", new { invoiceno, mobile }).ToList();
            return Ok(list);
        }
    }
}
