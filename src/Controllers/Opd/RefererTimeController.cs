/*
 * Returns the referer's time rows for a referer id and a days value. The action has no attribute
 * and is reached as GET through the Get name convention.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class RefererTimeController : ApiController
    {
        public IHttpActionResult Get(int refid, string days)
        {
            var list = DapperHelper.QueryStoredProcedure<RefererTime>("sp_referer_time", new { refid, days });
            return Ok(list);
        }
    }
}
