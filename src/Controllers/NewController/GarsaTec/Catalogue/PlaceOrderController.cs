/*
 * Manages an order being placed through five stored-procedure calls: an insert, a listing scoped
 * by userid, login_id and session_id, a delete, an update and a delete of one entry. Reads return
 * rows as JSON and writes return an empty 200. Any exception becomes a 500 carrying success false
 * and the message. Two public methods share the name Update; they are overloads told apart by
 * parameter type, and each is reached only through its own route attribute.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.Catalogue
{
    public class PlaceOrderController : ApiController
    {
        //Post
        [HttpPost, Route("api/PlaceOrderInsert")]
        public IHttpActionResult Insert(PlaceOrderInsert_dt model)
        {
            try
            {
                // The model's properties are sent as the procedure's parameters, and nothing is
                // returned to the caller on success.
                var post = DapperHelper.ExecuteStoredProcedure("sp_PlaceOrderInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Get
        [HttpGet, Route("api/PlaceOrderSelect")]
        public IHttpActionResult GetData(int userid, int login_id, int session_id)
        {
            try
            {
                // Reads rows for one user, login and session; an empty result comes back as []
                // with status 200.
                var users = DapperHelper.QueryStoredProcedure<PlaceOrderSelect_dt>("sp_PlaceOrderSelect", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Post
        [HttpPost, Route("api/PlaceOrderDelete")]
        public IHttpActionResult DeleteAll(PlaceOrderDelete_dt model)
        {
            try
            {
                // The PlaceOrderDelete_dt body is forwarded unchanged, so the procedure alone
                // decides, from the fields it receives, which rows it affects.
                var post = DapperHelper.ExecuteStoredProcedure("sp_PlaceOrderDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Update
        [HttpPost, Route("api/PlaceOrderUpdate")]
        public IHttpActionResult Update(PlaceOrderUpdate_dt model)
        {
            try
            {
                // PlaceOrderUpdate_dt is passed through as is; because the result is discarded, a
                // 200 says only that no exception was thrown.
                var post = DapperHelper.ExecuteStoredProcedure("sp_PlaceOrderUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Delete
        [HttpPost, Route("api/PlaceOrderDeleteEach")]
        public IHttpActionResult Update(PlaceOrderDeleteEach_dt model)
        {
            try
            {
                // This is reached by api/PlaceOrderDeleteEach despite the method name, and it runs
                // sp_PlaceOrderDeleteEach, not the update procedure above.
                var post = DapperHelper.ExecuteStoredProcedure("sp_PlaceOrderDeleteEach", model);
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
