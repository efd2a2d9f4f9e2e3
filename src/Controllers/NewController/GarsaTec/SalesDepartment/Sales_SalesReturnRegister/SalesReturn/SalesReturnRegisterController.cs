/*
 * Handles the sales return book. One POST action passes a posted model to an insert procedure, and
 * two GET actions return rows and sums for the given user, login, session and optional search
 * string. Each action is a single DapperHelper call inside a try, and any exception becomes a 500
 * response whose body is a Message of false and the exception text. The select and sum actions
 * accept identical arguments.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.SalesReturn
{
    public class SalesReturnRegisterController : ApiController
    {
        /// <summary>
        /// The model bound from the request body is the whole argument set; success returns 200
        /// with no body, since nothing is read back from the procedure.
        /// </summary>
        [HttpPost]
        [Route("api/SalesReturnBookInsert")]
        public IHttpActionResult SalesReturnBookInsert(SalesReturnRegisterInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_SalesReturnBookInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }
        }

        /// <summary>
        /// The route name differs from the procedure name: api/SalesReturnRegisterSelect runs
        /// sp_SalesReturnBookSelect. When search is left out, it is the empty string.
        /// </summary>
        [HttpGet]
        [Route("api/SalesReturnRegisterSelect")]
        public IHttpActionResult Select(int userid, int login_id, int session_id, string search = "")
        {

            try
            {
                var SalesReturnRegisterList = DapperHelper.QueryStoredProcedure<SalesReturnRegisterSelect_dt>("sp_SalesReturnBookSelect", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id,
                    search = search

                }).ToList();


                return Ok(SalesReturnRegisterList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
        
        /// <summary>
        /// Mirrors Select's four arguments and returns the sum rows from sp_SalesReturnBookSum as a
        /// list.
        /// </summary>
        [HttpGet]
        [Route("api/SalesReturnBookSum")]
        public IHttpActionResult Sum(int userid, int login_id, int session_id, string search = "")
        {

            try
            {
                var SalesReturnRegisterList = DapperHelper.QueryStoredProcedure<SalesReturnRegisterSum_dt>("sp_SalesReturnBookSum", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id,
                    search = search

                }).ToList();


                return Ok(SalesReturnRegisterList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
    }
}
