using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class ServicesController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get()
        {
            // sn 0 is sent when no id is given; both actions share one procedure.
            var Query = DapperHelper.QueryStoredProcedure<Services>("sp_serviceselectbyid", new { sn = 0 }).ToList();

            return Ok(Query);
        }

        [HttpGet]
        public IHttpActionResult Get(int id)
        {
            // Returns a list even for a single id, so callers always receive an array.
            var Query = DapperHelper.QueryStoredProcedure<Services>("sp_serviceselectbyid", new { sn = id }).ToList();

            return Ok(Query);
        }
    }
}
