/*
 * Serves credit note details for one pt_code within a firm between the init and final dates. A
 * single GET replies 200 with the rows as a list. Any exception gives a 500 with success set to
 * false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class PartywiseCreditNoteDetailController : ApiController
    {
        [HttpGet]
        [Route("api/PartywiseCreditNoteDetail")]
        public IHttpActionResult GetData(
            DateTime init,
            DateTime final,
            int firm,
            int pt_code
           )
        {
            try
            {
                // Rows are read into PartywiseCashReceiptDetails_dt, which is shared with the cash
                // receipt detail endpoint.
                var result = DapperHelper.QueryStoredProcedure<PartywiseCashReceiptDetails_dt>("sp_PartywiseCreditNoteDetail", new
                {
                    init,
                    final,
                    firm,
                    pt_code
                }).ToList();

                return Ok(result);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }
    }
}
