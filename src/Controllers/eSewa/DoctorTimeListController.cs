/*
 * Returns the rows that sp_referer_timeList yields for a hospital code, a doctor id and a days
 * string, mapped to RefererTime.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.eSewa
{
    public class DoctorTimeListController : ApiController
    {

        [HttpGet]
        [Route("api/DoctorTimeList")]
        public IHttpActionResult Get(int hospital_code, int doc_id, string days)
        {
            // There is no ToList here: the helper's sequence is handed to Ok as returned and is
            // enumerated when the response is serialized.
            var result = DapperHelper.QueryStoredProcedure<RefererTime>("sp_referer_timeList", new
            {
                hospital_code,
                doc_id,
                days
            });

            return Ok(result);
        }

    }
}
