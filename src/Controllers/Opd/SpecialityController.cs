using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue.RefererPaySetup;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class SpecialityController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get()
        {
            // Routed by convention, with no parameters; all rows come back as a list.
            var Queryresults = DapperHelper.QueryStoredProcedure<SpecialitySelect_dt>(@"sp_specialitySelect").ToList();

            return Ok(Queryresults);
        }
    }
}
