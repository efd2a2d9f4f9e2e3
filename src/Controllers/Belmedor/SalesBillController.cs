/*
 * Fetches one sales bill by inv_no and original from a procedure in another configured database.
 * The first row becomes the bill header, and each row's line fields become the details.
 */
using belmedor.api.Belmedor.Helpers;
using System.Net.Http;
using System.Web.Http;
using System.Linq;
using belmedor.api.Belmedor.Models.Belmedor;

namespace belmedor.api.Belmedor.Controllers.Belmedor
{
    public class SalesBillController : ApiController
    {
        /// <summary>
        /// The ".." suffix forms a database..procedure name, which resolves the procedure in that
        /// database's default schema.
        /// </summary>
        private string other_database = ConfigSettings.Current.OhterDatabase + "..";

        [HttpGet]
        [Route("api/SalesBill")]
        public IHttpActionResult Get(string inv_no, string original)
        {
            var result = DapperHelper.QueryStoredProcedure<SalesBillDetail>(other_database+"sp_SalesBillById", new { inv_no, original }).ToList();
            var SalesBill = result.FirstOrDefault();
            var details = result.Select(o => new { sn=o.sn, md_code = o.md_code, batch = o.batch , qty = o.qty, free = o.free, rate = o.rate, cc = o.cc,  prodname = o.prodname, exp_date= o.exp_date, unit = o.unit, lens=o.lens, drugcat = o.drugcat, vattype = o.vattype, rackno =o.rackno });

            return Ok(new { SalesBill = SalesBill, details = details });
        }
    }
}
