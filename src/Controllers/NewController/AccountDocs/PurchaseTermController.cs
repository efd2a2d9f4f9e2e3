/*
 * Exposes two HTTP endpoints over purchase terms: a POST that hands the bound request model to one
 * stored procedure through DapperHelper, and a GET that runs a search procedure and returns its
 * rows. Both catch any exception and answer 500 with a Success flag of false and the exception
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.AccountDocs;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.AccountDocs
{
    public class PurchaseTermController : ApiController
    {
        [HttpPost]
        [Route("api/PurchaseTerm")]
        public IHttpActionResult Post(PurchaseTerm_dt model)
        {
            try
            {
                // The whole bound model goes to the procedure with no checks in this method, and
                // success returns 200 with an empty body.
                DapperHelper.ExecuteStoredProcedure("sp_PurchaseTermsInsertUpdate", model);

                return Ok();
            }
            catch (Exception ex)
            {
                string strerror = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, message = strerror }));
            }

        }

        [HttpGet]
        [Route("api/PurchaseTerm/Select")]
        public IHttpActionResult Select(string search = "")
        {
            try
            {
                PurchaseTermList_dt purchaseterm = new PurchaseTermList_dt();
                // ToList fills the list inside the try, so a failure while reading rows still
                // reaches the catch below.
                var PurchasetermSelect = DapperHelper.QueryStoredProcedure<PurchaseTermselect_dt>("sp_purchaseTermsSearch", new { search }).ToList();
                // The rows are wrapped in the Purchaseterm property, so the JSON is an object
                // holding the array, not the bare array the Sbcode lookups return.
                purchaseterm.Purchaseterm = PurchasetermSelect;
                return Ok(purchaseterm);
            }
            catch (Exception ex)
            {
                string strerror = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, message = strerror }));
            }

        }
    }
}
