/*
 * Serves three sales endpoints that each pass their inputs to one stored procedure through
 * DapperHelper. The status update takes a request-body model and returns an empty 200. The two
 * reads take query-string values and return the procedure's rows as a list. Any exception becomes
 * a 500 response carrying the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales
{
    public class SalesNewController : ApiController
    {
        /// <summary>
        /// The UpdateStatus_dt body is passed directly as the procedure's input, and no null check
        /// is made beforehand.
        /// </summary>
        [HttpPost]
        [Route("api/UpdateSalesStatus")]
        public IHttpActionResult Post(UpdateStatus_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_UpdateSalesStatus", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// Web API parses init and final from query-string text into DateTime values. Whether the
        /// range includes its end points, and how the time of day is treated, depends on the
        /// procedure.
        /// </summary>
        [HttpGet]
        [Route("api/SalesDetailsByDateRange")]

        public IHttpActionResult Select(DateTime init, DateTime final)
        {
            try
            {
                List<SalesDetail_dt> res = DapperHelper.QueryStoredProcedure<SalesDetail_dt>("sp_SalesDetailsByDateRange", new { init, final }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// A Web API GET action serving the SalrecDetailsByInvno route returns every row the
        /// procedure yields for the given inv_no, and a 200 with an empty array if it yields none.
        /// </summary>
        [HttpGet]
        [Route("api/SalrecDetailsByInvno")]
        public IHttpActionResult Get(string inv_no)
        {
            try
            {
                List<SalrecDetails_dt> res = DapperHelper.QueryStoredProcedure<SalrecDetails_dt>("sp_SalrecDetailsByInvno", new { inv_no }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

    }
}
