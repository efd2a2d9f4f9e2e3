/*
 * Reads one OPD bill header by id and inserts a full OPD bill. Any exception in either action
 * becomes a 500 response whose body holds success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OpdBillsController : ApiController
    {
        [HttpGet]
        [Route("api/OpdBills")]
        public IHttpActionResult Get(string id)
        {
            try
            {
                // This uses the same procedure and row type as OpdbillById, but keeps only the
                // first row. OpdBill_dt is a struct, so with no rows the result is a default value
                // with all fields null, not a null.
                var item = DapperHelper.QueryStoredProcedure<OpdbillByIdController.OpdBill_dt>("sp_OpdbillById", new { id }).FirstOrDefault();
                return Ok(item);
            }
            catch (Exception ex)
            {

                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, result = message }));
            }
        }

        [HttpPost]
        [Route("api/OpdBills")]
        public IHttpActionResult Post(opbill_dt model)
        {
            try
            {
                // The whole bill model goes to the procedure as named parameters. A 200 is
                // returned only if the call does not throw.
                DapperHelper.ExecuteStoredProcedure("sp_OpdbillAllInsert", model);
                return Ok();

            }
            catch (Exception ex)
            {

                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, result = message }));
            }
        }
    }
}
