using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Summary.Models;
using System.Web.Http;
using static belmedor.api.Belmedor.Summary.Models.VedaItemUpdateDto;

namespace belmedor.api.Belmedor.Controllers.Veda
{
    public class VedaProductController : ApiController
    {
        [HttpPut]
        [Route("api/VedaProductPost/{md_code}")]
        public IHttpActionResult Patch(int md_code)
        {
                return Ok();

        }
    }
}
