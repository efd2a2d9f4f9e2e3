/*
 * Exposes member records over HTTP by passing request data straight to stored procedures through
 * DapperHelper. The actions are an insert and an update from a posted Member_dt, two report reads,
 * and a paged, filtered search. No action validates or maps anything itself; each forwards its
 * inputs as procedure parameters and returns the rows, or an empty 200 for the update. Every
 * action turns any exception into a 500 whose body is success false plus the exception message.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.Module_Tables;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.OpdRegistration;
using System.Linq;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using belmedor.api.Belmedor.Models.opd;

namespace belmedor.api.Belmedor.Controllers.NewController.Module_Tables
{
    public class MembersController : ApiController
    {
        [HttpPost]
        [Route("api/MemberInsert")]
        public IHttpActionResult Post(Member_dt model)
        {
            try
            {
                // The insert uses a query call rather than an execute, so whatever rows
                // sp_Member_Insert selects back are mapped to Member and returned in the 200 body.
                // An empty list means the procedure selected nothing.
                var result = DapperHelper.QueryStoredProcedure<Member>(
                        "sp_Member_Insert", model).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }
        }

        [HttpPost]
        [Route("api/MemberUpdate")]
        public IHttpActionResult MemUpdate(Member_dt model)
        {
            try
            {
                // Unlike the insert, nothing is read back, so the caller gets an empty 200 and
                // cannot tell whether any row changed.
                DapperHelper.ExecuteStoredProcedure(
                        "sp_Member_Update", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }
        }

        
        [HttpGet]
        [Route("api/MemberSetup/DbClickReport")]
        public IHttpActionResult View(int hospid)
        {
            try
            {
                // Only hospid is forwarded, and unlike the search parameters it has no default
                // value in the action signature.
                var result = DapperHelper.QueryStoredProcedure<MemberSetupReport_dt>(
                    "sp_MemberSetupReportDbClick", new
                    {
                        hospid
                    }).ToList();

                return Ok(result);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }

        }

        
        [HttpGet]
        [Route("api/MemberSetup/CrystalReport")]
        public IHttpActionResult Report()
        {
            try
            {
                // Passes null for the parameters, so sp_MemberSetupReport runs with none, and the
                // rows are fully materialised with ToList before being returned.
                var result = DapperHelper.QueryStoredProcedure<MemberSetupCrystalReport_dt>(
                    "sp_MemberSetupReport", null).ToList();

                return Ok(result);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }

        }

        /// <summary>
        /// Every query-string value is optional, and omitted ones fall back to the defaults in the
        /// signature. A bare call therefore sends false flags, zero firm and accode, empty strings,
        /// and page 1 of size 100. For example, ?search=ab&amp;pagenumber=3 changes only those two
        /// values and forwards the rest as defaults.
        /// </summary>
        [HttpGet]
        [Route("api/MemberSearchAll")]
        public IHttpActionResult MemberSearchAll(bool member = false, bool baby = false, int firm = 0, int accode = 0, bool insurance = false, bool ssf = false, string search = "", string add="", string tel = "", string mtype="", int pagenumber = 1, int pagesize = 100)
        {
            try
            {
                // All twelve values go to sp_memberSearchall as named parameters, and any paging
                // or filtering is left to the procedure, since this action applies none itself.
                var result = DapperHelper.QueryStoredProcedure<Member>(
                    "sp_memberSearchall", new { member, baby, firm, accode, insurance, ssf, search, add, tel, mtype, pagenumber, pagesize }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }
        }

    }
}
