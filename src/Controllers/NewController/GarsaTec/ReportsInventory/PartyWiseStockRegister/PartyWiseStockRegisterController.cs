/*
 * Serves two inventory reads. GET api/PartyWiseStockRegisterGet sends party, firm, date range,
 * md_code and type to sp_PartyWiseStockRegisterGet. GET api/MdCodeGet lists rows from sp_GetMdCode
 * filtered by firm and status, with an optional company code and search text. The actions share no
 * fields.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.PartyWiseStockRegister
{
    public class PartyWiseStockRegisterController : ApiController
    {
        [HttpGet]
        [Route("api/PartyWiseStockRegisterGet")]
        public IHttpActionResult Get(int pt_code, int firm, DateTime init, DateTime final, int md_code, string type)
        {
            try
            {
                // All six values are bound from the query string and passed unchecked. A missing
                // or unparsable DateTime fails model binding before this line runs.
                var res = DapperHelper.QueryStoredProcedure<PartywiseStockRegisterGet_dt>("sp_PartyWiseStockRegisterGet", new { pt_code, firm, init, final, md_code, type }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/MdCodeGet")]
        public IHttpActionResult MdCodeGet(int firm, string status, int compcode = 0, string search = "")
        {
            try
            {
                // When compcode or search is left out of the query string, Web API fills in the
                // defaults 0 and an empty string, and those go to the procedure unchanged.
                var res = DapperHelper.QueryStoredProcedure<McCodeGet_dt>("sp_GetMdCode", new { firm, status, compcode, search }).ToList();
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
