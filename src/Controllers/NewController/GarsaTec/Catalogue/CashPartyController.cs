/*
 * Writes cash-party records through two stored procedures, one to insert and one to edit. Both are
 * bound from the same CashPartyEntry_dt body. Neither returns data: the caller gets an empty 200
 * on success, or a 500 with success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.Catalogue
{
    public class CashPartyController : ApiController
    {
        //Insert
        [HttpPost, Route("api/CashPartyEntry")]
        public IHttpActionResult Insert(CashPartyEntry_dt model)
        {
            try
            {
                // The whole model serves as the parameter object, so its properties are sent to
                // the procedure as parameters by name.
                var post = DapperHelper.ExecuteStoredProcedure("sp_CashPartyEntry", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Update
        [HttpPost, Route("api/CashPartyEdit")]
        public IHttpActionResult Update(CashPartyEntry_dt model)
        {
            try
            {
                // This takes the same body type as Insert and only the procedure differs, so the
                // edit depends on whatever key fields the model carries.
                var post = DapperHelper.ExecuteStoredProcedure("sp_CashPartyEdit", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }
    }
}
