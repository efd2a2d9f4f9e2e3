/*
 * Groups the purchase-book endpoints: two POST actions run sp_PurchaseBookInsert and
 * sp_DeleteByUseridFromtPurchBook, passing the posted model as the parameter object, and the GET
 * actions read report rows from their own stored procedures. PurchaseBookSelect and
 * PurchaseBookTotalSelect take the same userid, login_id, session_id and search values. Most GET
 * reports take a date range and firm; PurchaseReport takes only the dates. No state is held
 * between calls, and each action maps any exception to a 500 response with success = false and the
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    /// <summary>
    /// Each action has its own try/catch and the class holds no fields, so an action can be added
    /// or removed without touching the others.
    /// </summary>
    public class PurchaseBookController : ApiController
    {
        [HttpPost]
        [Route("api/PurchaseBookInsert")]
        public IHttpActionResult Insert(PurchaseBookInsert_dt model)
        {
            try
            {
                // No result is read back; when the call returns without throwing, the action
                // answers 200 with an empty body.
                DapperHelper.ExecuteStoredProcedure("sp_PurchaseBookInsert", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchaseBookSelect")]
        public IHttpActionResult GetData(int userid, int login_id, int session_id, string search = "")
        {
            try
            {
                List<PurchaseBookSelect_dt> response = DapperHelper.QueryStoredProcedure<PurchaseBookSelect_dt>("sp_PurchaseBookSelect", new
                {
                    @userid = userid,
                    @login_id = login_id,
                    @session_id = session_id,
                    @search = search

                }).ToList();

                return Ok(response);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchaseBookTotalSelect")]
        public IHttpActionResult GetSum(int userid, int login_id, int session_id, string search = "")
        {
            try
            {
                List<PurchaseBookTotalSelect_dt> response = DapperHelper.QueryStoredProcedure<PurchaseBookTotalSelect_dt>("sp_PurchaseBookTotalSelect", new
                {
                    @userid = userid,
                    @login_id = login_id,
                    @session_id = session_id,
                    @search = search
                }).ToList();

                return Ok(response);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpPost]
        [Route("api/DeleteByUseridFromtPurchBook")]
        public IHttpActionResult Delete(Delete_dt model)
        {
            try
            {
                // As with Insert, success is signalled only by the absence of an exception;
                // nothing tells the caller how many rows the procedure affected.
                DapperHelper.ExecuteStoredProcedure("sp_DeleteByUseridFromtPurchBook", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchaseDetailExport")]
        public IHttpActionResult PurchaseDetailExport(DateTime init, DateTime final, int firm)
        {
            try
            {
                // Follows the pattern of the other date-range reports: property names init, final
                // and firm, with rows materialized by ToList inside the try.
                List<PurchaseDetailExport_dt> list = DapperHelper.QueryStoredProcedure<PurchaseDetailExport_dt>("sp_PurchaseDetailExport", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(list);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurcdetFlagReport")]
        public IHttpActionResult PurcdetFlagReport(DateTime init, DateTime final, int firm)
        {
            try
            {
                // This action and PurcdetFlagFreeReport share the row type PurcdetFlagReport_dt,
                // so changing that type changes the output of both endpoints.
                List<PurcdetFlagReport_dt> list = DapperHelper.QueryStoredProcedure<PurcdetFlagReport_dt>("sp_PurcdetFlagReport", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(list);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurcdetFlagFreeReport")]
        public IHttpActionResult PurcdetFlagFreeReport(DateTime init, DateTime final, int firm)
        {
            try
            {
                // Only the procedure name differs from PurcdetFlagReport above; the parameters and
                // row type are the same.
                List<PurcdetFlagReport_dt> list = DapperHelper.QueryStoredProcedure<PurcdetFlagReport_dt>("sp_PurcdetFlagFreeReport", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(list);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchStockHighLowPrice")]
        public IHttpActionResult PurchStockHighLowPrice(DateTime init, DateTime final, int firm)
        {
            try
            {
                // Rows come from sp_PurchStockHighLowPrice unchanged; the action neither sorts nor
                // filters them.
                List<PurchStockHighLowPrice_dt> list = DapperHelper.QueryStoredProcedure<PurchStockHighLowPrice_dt>("sp_PurchStockHighLowPrice", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(list);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchaseReturnTotalCount")]
        public IHttpActionResult PurchaseReturnTotalCount(DateTime init, DateTime final, int firm)
        {
            try
            {
                // The response is a list like the other reports, holding however many rows
                // sp_PurchaseReturnTotalCount produces, mapped to PurchaseReturnTotalCount_dt.
                List<PurchaseReturnTotalCount_dt> list = DapperHelper.QueryStoredProcedure<PurchaseReturnTotalCount_dt>("sp_PurchaseReturnTotalCount", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(list);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchaseDetailExportSelect")]
        public IHttpActionResult PurchaseDetailExportSelect(DateTime init, DateTime final, int firm)
        {
            try
            {
                // PurchaseDetailExportSelect and PurchaseDetailExport take identical inputs but
                // call different procedures with different row types.
                List<PurchaseDetailExportSelect_dt> list = DapperHelper.QueryStoredProcedure<PurchaseDetailExportSelect_dt>("sp_PurchaseDetailExportSelect", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(list);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchaseDetailReport")]
        public IHttpActionResult PurchaseHistory(int firm, DateTime init, DateTime final)
        {
            try
            {
                List<PurchaseDetailReport_dt> list = DapperHelper.QueryStoredProcedure<PurchaseDetailReport_dt>("sp_PurchaseDetailReport", new
                {
                    @firm = firm,
                    @init = init,
                    @final = final
                }).ToList();

                return Ok(list);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/ProductwisePurchaseExport")]
        public IHttpActionResult ProductwisePurchaseExport(DateTime init, DateTime final, int firm)
        {
            try
            {
                // The route, method and procedure names differ (ProductwisePurchaseExport,
                // sp_purcdetAll); the Route string is the public URL, so renaming the method alone
                // changes nothing for clients.
                List<PurcdetAll_dt> list = DapperHelper.QueryStoredProcedure<PurcdetAll_dt>("sp_purcdetAll", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(list);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/PurchaseReport")]
        public IHttpActionResult GetSum(DateTime init, DateTime final)
        {
            try
            {
                List<PurchaseReport1_dt> response = DapperHelper.QueryStoredProcedure<PurchaseReport1_dt>("sp_PurchaseReport1", new
                {
                    @init = init,
                    @final = final
                }).ToList();

                return Ok(response);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // As in every other catch in this class, only the message is returned, with status
                // 500.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
