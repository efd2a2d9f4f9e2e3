/*
 * Exposes three read-only GET endpoints under api/IpdSection that each run one stored procedure
 * through DapperHelper and return its rows as a list. The two date-range actions send init, final
 * and firm and map rows to DeathCertificateReport_dt, while the third sends an invoice number and
 * maps rows to DeathCertificateDbReport_dt. The actions share no state and need no call order.
 * Each action catches any exception and answers HTTP 500 with success false and the exception
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using IpdSection = belmedor.api.Belmedor.Controllers.NewController.BillingDocs.IpdSection;

namespace belmedor.api.Belmedor.Controllers.NewController.BillingDocs
{
    public class DeathCertificateReportController : ApiController
    {
        [HttpGet]
        [Route("api/IpdSection/DeathCertificateReport")]
        public IHttpActionResult Get(
            DateTime init,
            DateTime final,
            int firm)
        {
            try
            {
                // The anonymous object's property names init, final and firm become the
                // procedure's parameter names, so renaming a method parameter changes what is
                // sent.
                var result = DapperHelper.QueryStoredProcedure<IpdSection.DeathCertificateReport_dt>("sp_DeathCertificateReportByDateRange",
                    new { init, final, firm });
                // ToList runs inside the try, so an exception raised while the rows are enumerated
                // also becomes the 500 response.
                return Ok(result.ToList());

            }
            catch (Exception e)
            {
                var message = e.Message;
                // The body holds success false plus the exception text, the same error shape every
                // action here uses.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        [HttpGet]
        [Route("api/IpdSection/DeathCertificateCrystalReport")]
        public IHttpActionResult Report(
            DateTime init,
            DateTime final,
            int firm)
        {
            try
            {
                // Takes the same parameters and row type as Get but calls a different procedure.
                var result = DapperHelper.QueryStoredProcedure<IpdSection.DeathCertificateReport_dt>("sp_DeathCertificateCrystalReport",
                    new { init, final, firm });
                return Ok(result.ToList());

            }
            catch (Exception e)
            {
                var message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        [HttpGet]
        [Route("api/IpdSection/DeathCertificateDbClickReport")]
        public IHttpActionResult DbReport(string inv_no)
        {
            try
            {
                // Only inv_no is sent, and the rows map to a different type than the date-range
                // actions use.
                var result = DapperHelper.QueryStoredProcedure<IpdSection.DeathCertificateDbReport_dt>("sp_DeathCertificateDbClick",
                    new { inv_no });
                return Ok(result.ToList());

            }
            catch (Exception e)
            {
                var message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
