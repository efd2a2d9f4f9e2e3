/*
 * Serves a sales reversal in two calls: a GET that looks up rows for an invoice number through
 * sp_SalesEntryReverseCheck, and a POST that runs sp_SalesReverseEntry with the posted model. The
 * POST does not call the check itself, so any rule that the invoice be checked first is left to
 * the caller or the procedure. Both map any exception to a 500 carrying success false and the
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment
{
    public class SalesReverseEntryController : ApiController
    {
        #region Sales Reverse Entry Inv No validation------Pg No.141

        [HttpGet]
        [Route("api/SalesEntryReverseCheck")]
        public IHttpActionResult Summary(string inv_no)
        {
            try
            {
                List<SalesEntryReverseCheck_dt> summary = DapperHelper.QueryStoredProcedure<SalesEntryReverseCheck_dt>(@"sp_SalesEntryReverseCheck", new
                {
                    inv_no
                }).ToList();
                return Ok(summary);
            }
            catch (Exception e)
            {
                var message = e.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }

        }

        #endregion
        #region Sales Reverse Entry------Page No.141

        [HttpPost]
        [Route("api/SalesReverseEntry")]
        public IHttpActionResult Entry( SalesReverseEntry_dt model)
        {
            try
            {
                // The whole body-bound model is handed over as the parameter object, so its
                // property names are what the helper sees. Nothing is read back, and success is an
                // empty 200.
                DapperHelper.ExecuteStoredProcedure(@"sp_SalesReverseEntry",model);

                return Ok();
            }
            catch (Exception e)
            {
                var message = e.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }
        }

        #endregion
    }
}
