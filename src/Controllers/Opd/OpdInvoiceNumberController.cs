/*
 * Returns the OPD bill invoice number rows that the procedure produces for the given firm, as a
 * list.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OpdInvoiceNumberController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get(int firm)
        {
            var list = DapperHelper.QueryStoredProcedure<OpdInvoiceNumber>("sp_opdbillinvoice", new { firm }).ToList();
            return Ok(list);
        }
    }
}
