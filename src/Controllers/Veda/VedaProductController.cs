/*
 * Accepts a PUT carrying an md_code route value and answers 200 without reading the value or
 * touching any data.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using System.Web.Http;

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
