/*
 * Manages menu control records at the module, sub-module, form group and form levels, plus
 * operations keyed only by user. Each of those four levels has an insert and a delete action that
 * accept the same model type, so a client can post one payload to either route. The two reads wrap
 * their rows as { data: [...] }, unlike the bare arrays returned by the dynamic form and shared
 * lookup endpoints. Every action calls a single stored procedure through DapperHelper and converts
 * any exception into a 500 with success=false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController
{
    public class WebMenuController : ApiController
    {

        [HttpPost]
        [Route("api/MenuControlByUserId")]
        public IHttpActionResult MenuControlByUserid(MenuControlByUserId_dt model)
        {

            try
            {
                // Whatever ExecuteStoredProcedure returns is ignored; the caller gets only an
                // empty 200.
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlByUserId", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                // This is the same error shape used by every action here: status 500,
                // success=false and the exception text.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }




        [HttpGet]
        [Route("api/MenuControlByModuleSelect")]
        public IHttpActionResult GetByModule(string module, int userid)
        {
            try
            {
                // ToList materializes the rows inside the try, and the anonymous wrapper makes the
                // JSON look like { "data": [...] }; an empty result gives { "data": [] }.
                var node = DapperHelper.QueryStoredProcedure<MenuControlByModule_dt>("sp_MenuControlByModuleSelect", new
                {
                    module =
                     module,
                    userid =
                    userid
                }).ToList();
                //return - if successfull
                return this.Ok(new
                {
                    data =
                    node
                });
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }






        [HttpGet]
        [Route("api/MenuControlCntByUserid")]
        public IHttpActionResult GetModukeCnt(int userid)
        {
            try
            {
                var node = DapperHelper.QueryStoredProcedure<MenuControlCnt_dt>("sp_menuControlCountSelectByUserId", new
                {
                    userid =
                    userid
                }).ToList();
                //return - if successfull
                return this.Ok(new
                {
                    data =
                    node
                });
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }


        [HttpPost]
        [Route("api/MenuControlInsertByFormGroup")]
        public IHttpActionResult InsertByFormGroup(MenuControlFormGroup_dt model)
        {

            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlInsertByFormGroup", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }


        [HttpPost]
        [Route("api/MenuControlInsertByModule")]
        public IHttpActionResult InsertByModule(MenuControlModule_dt model)
        {

            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlInsertByModule", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }



        [HttpPost]
        [Route("api/MenuControlInsertBySubModule")]
        public IHttpActionResult InsertBySubModule(MenuControlBySubModule_dt model)
        {

            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlInsertBySubModule", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }

        [HttpPost]
        [Route("api/MenuControlInsertByForm")]
        public IHttpActionResult InsertByForm(MenuControlByForm_dt model)
        {

            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlInsertByForm", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }



        [HttpPost]
        [Route("api/MenuControlDeleteByForm")]
        public IHttpActionResult DeleteByForm(MenuControlByForm_dt model)
        {

            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlDeleteByForm", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }



        [HttpPost]
        [Route("api/MenuControlDeleteBySubModule")]
        public IHttpActionResult DeleteBySubModule(MenuControlBySubModule_dt model)
        {

            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlDeleteBySubModule", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }

        [HttpPost]
        [Route("api/MenuControlDeleteByModule")]
        public IHttpActionResult DeleteByModule(MenuControlModule_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlDeleteByModule", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }


        [HttpPost]
        [Route("api/MenuControlDeleteByFormGroup")]
        public IHttpActionResult DeleteByFormGroup(MenuControlFormGroup_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_MenuControlDeleteByFormGroup", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }
    }
}
