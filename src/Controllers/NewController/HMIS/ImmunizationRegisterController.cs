/*
 * Serves three read-only GET endpoints that each run one stored procedure over a date range and
 * return the rows as JSON. Every action passes the init and final query values as named parameters
 * to DapperHelper.QueryStoredProcedure, turns the typed rows into a list and answers 200 with it.
 * Any exception becomes a 500 response carrying success false and the exception message, so all
 * three routes share one error shape.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ImmunizationRegister;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class ImmunizationRegisterController : ApiController
    {

        [HttpGet]
        [Route("api/HMIS/VaccineDetailsRegister")]
        public IHttpActionResult VaccineGet(DateTime init, DateTime final)
        {
            try
            {
                // ToList runs inside the try, so an error raised while the rows are read is caught
                // here rather than later, during serialization.
                var model = DapperHelper.QueryStoredProcedure<VaccineRegister_dt>("sp_VaccineDetailsRegister", new { init = init, final = final }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string str_Message = ex.Message.ToString();
                // The client gets only the message text, not the stack trace or any inner
                // exception.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = str_Message }));
            }
        }


        [HttpGet]
        [Route("api/HMIS/TDDetailsRegister")]
        public IHttpActionResult TdGet(DateTime init, DateTime final)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<TdRegister_dt>("sp_td_details" , new { init = init, final = final }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string str_Message = ex.Message.ToString();
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = str_Message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/ChildVaccineEffectRegister")]
        public IHttpActionResult VaccineEffect(DateTime init, DateTime final)
        {
            try
            {
                // If the procedure returns no rows, the client gets an empty JSON array with
                // status 200, not a 404.
                var model = DapperHelper.QueryStoredProcedure<VaccineEffect_dt>("sp_ChildVaccineEffectRegister", new { init = init, final = final }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string str_Message = ex.Message.ToString();
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = str_Message }));
            }
        }





    }
}
