/*
 * Exposes GET api/PartyAgeings, which passes three limits and a pt_code to sp_PartyAgeings and
 * returns the rows as PartyAgeing_dt objects.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsAccount.DebtorSection
{
    public class PartyAgeingController : ApiController
    {
        [HttpGet]
        [Route("api/PartyAgeings")]
        public IHttpActionResult Select(int limit1, int limit2, int limit3, int pt_code)
        {
            try
            {
                // limit1, limit2 and limit3 are sent as given. Nothing here checks that they are
                // positive or in ascending order, so that is left to the procedure.
                var res = DapperHelper.QueryStoredProcedure<PartyAgeing_dt>("sp_PartyAgeings", new { limit1, limit2, limit3, pt_code }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
