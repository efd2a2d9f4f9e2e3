/*
 * Handles supplier ageing with one write and one read. POST api/SupplierAgeingsInsert hands its
 * body model to sp_SupplierAgeings. GET api/SupplierAgeingsSummary reads sp_SupplierAgeingsSummary
 * for a userid. Failures in either action become a 500 with the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsAccount.GeneralLedger
{
    public class SuppliersAgeingController : ApiController
    {
        [HttpPost]
        [Route("api/SupplierAgeingsInsert")]
        public IHttpActionResult Post(SupplierAgeings_dt model)
        {
            try
            {
                // The route says Insert, but the procedure called is sp_SupplierAgeings, so a
                // search by procedure name should use that spelling.
                DapperHelper.ExecuteStoredProcedure("sp_SupplierAgeings", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/SupplierAgeingsSummary")]
        public IHttpActionResult Select(int userid)
        {
            try
            {
                // userid is the only parameter, so this read cannot pick rows by firm or date.
                var res = DapperHelper.QueryStoredProcedure<SupplierAgeingsSummary_dt>("sp_SupplierAgeingsSummary", new { userid }).ToList();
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
