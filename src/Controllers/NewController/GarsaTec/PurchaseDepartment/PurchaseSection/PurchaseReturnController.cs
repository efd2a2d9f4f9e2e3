/*
 * Pairs a write with a read for purchase returns. POST api/PurchaseReturnInsert hands its whole
 * body model to sp_PurchaseReturnInsertFromtempSalrec, and GET api/PurchaseReturnReport fetches
 * rows for an inv_no from sp_PurchaseReturnReport. The controller holds no fields, so any link
 * between the two calls lives in the database.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseSection
{
    public class PurchaseReturnController : ApiController
    {
        [HttpPost]
        [Route("api/PurchaseReturnInsert")]
        public IHttpActionResult Insert(PurchaseReturnInsert_dt model)
        {
            try
            {
                // The bound model's properties are sent as procedure parameters of the same names,
                // so renaming a model property changes what the procedure receives.
                DapperHelper.ExecuteStoredProcedure("sp_PurchaseReturnInsertFromtempSalrec", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchaseReturnReport")]
        public IHttpActionResult Report(string inv_no)
        {
            try
            {
                // ToList reads every row inside the try block, so a failure partway through the
                // read still reaches the catch and becomes a 500.
                var res = DapperHelper.QueryStoredProcedure<PurchaseReturnReport_dt>("sp_PurchaseReturnReport", new { inv_no }).ToList();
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
