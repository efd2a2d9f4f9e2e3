/*
 * Two POST routes run different bill-info update procedures for a single invoice number.
 */
using belmedor.api.Belmedor.Helpers;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class opdbillinfoController : ApiController
    {
        [HttpPost]
        [Route("api/opdbillinfoUpdate")]
        public IHttpActionResult Post(inv_dt model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_opdbill_infoUpdate", model);
            return Ok();
        }
        [HttpPost]
        [Route("api/opdbillinfoUpdate1")]
        public IHttpActionResult Post1(inv_dt model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_opdbill_infoUpdate1", model);
            return Ok();
        }

        /// <summary>
        /// Holds only inv_no, so each procedure receives just that one parameter.
        /// </summary>
        public class inv_dt
        {
            public string inv_no { get; set; }
        }
    }
}
