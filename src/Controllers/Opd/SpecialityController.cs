using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class SpecialityController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get()
        {
            var Queryresults = DapperHelper.QueryStoredProcedure<Speciality>(@"sp_specialitySelect").ToList();

            return Ok(Queryresults);
        }
    }
}
