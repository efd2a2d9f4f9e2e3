/*
 * Exposes the sales-return routes, each a thin wrapper that passes its bound input to one stored
 * procedure through DapperHelper and maps any exception to a 500 with success false and the
 * message. Several POST routes call procedures named for tsalretuDet (insert, update, clear all,
 * delete by sn, insert by invoice), BothTemp calls sp_TempSalesReturnInsertBoth, and Getuserid
 * reads tsalretuDet rows back for a userid, login_id and session_id. Insert, InsertInvoiceWise and
 * Both post the sales return itself, and Report returns rows for a cr_no.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using static belmedor.api.Belmedor.Models.NewModels.GarsaTec.TempsalretuInsertBoth_dt;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.GoodSalesBilling
{
    /// <summary>
    /// Each action builds its own parameter object from the request, and the class holds no fields,
    /// so nothing is shared between requests.
    /// </summary>
    public class SalesReturnController : ApiController
    {
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/TsalretuDetInsert")]
        public IHttpActionResult Post(TempsalretuInsert_dt model)
        {
            try
            {
                
                    // Post and Edit accept the same TempsalretuInsert_dt shape and differ only in
                    // the procedure they call, so a client can reuse one payload for both insert
                    // and update.
                    DapperHelper.ExecuteStoredProcedure("sp_TsalretuDetInsert", model);
                  
                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }

        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/TsalretuDetUpdate")]
        public IHttpActionResult Edit(TempsalretuInsert_dt model)
        {
            try
            {

                // Success returns 200 with no body, so the client is not told how many rows the
                // update changed.
                DapperHelper.ExecuteStoredProcedure("sp_TsalretuDetUpdate", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }

        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/DeleteAllFromtsalretuDet")]
        public IHttpActionResult Posta(DeleteAllFromTempTable_dt model)
        {
            try
            {

                // The method is named Posta but is reached through the
                // api/DeleteAllFromtsalretuDet route; the route attribute, not the method name,
                // decides the URL.
                DapperHelper.ExecuteStoredProcedure("sp_DeleteAllFromtsalretuDet", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }

        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/TsalretuDet/DeleteBySn")]
        public IHttpActionResult Delete(TPurchDetDeleteBySN_dt model)
        {
            try
            {
                // This action is reached with a POST and a TPurchDetDeleteBySN_dt body; the
                // HttpPost attribute, not the method name Delete, sets the verb.
                DapperHelper.ExecuteStoredProcedure("sp_TsalretuDetDeleteBySn", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/TsalretuDetSelectByUserid")]
        public IHttpActionResult Getuserid(int userid, int login_id, int session_id)
        {
            try
            {
                // The three identifiers together are the only filter sent, and ToList inside the
                // try turns any read failure into a 500.
                var result = DapperHelper.QueryStoredProcedure<TsalretudetGet>("sp_TsalretuDetGet", new { userid, login_id, session_id }).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }


        }


        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/SalesReturnInsert")]
        public IHttpActionResult Insert(SalesReturnInsert_dt model)
        {
            try
            {
                // Insert uses sp_SalesReturnInsert, while InsertInvoiceWise and Both take the same
                // SalesReturnInsert_dt but call sp_SalesReturnInsertInvoicewise.
                DapperHelper.ExecuteStoredProcedure("sp_SalesReturnInsert", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/SalesReturnReport")]
        public IHttpActionResult Report(string cr_no)
        {
            try
            {
                // cr_no comes from the query string as a string; the rows come back as a list with
                // 200 whether that list is empty or not.
                var result = DapperHelper.QueryStoredProcedure<SalesReturnReport_dt>("sp_SalesReturnReport", new { cr_no }).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/TsalretuDetInsertInvoicewise")]
        public IHttpActionResult PostbyInvoice(TempsalretuInsertInvoice_dt model)
        {
            try
            {
                
                    // PostbyInvoice takes a TempsalretuInsertInvoice_dt rather than a
                    // TempsalretuInsert_dt, so its payload shape differs from the one Post takes.
                    DapperHelper.ExecuteStoredProcedure("sp_TsalretuDetInsertByInv", model);
                
                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/SalesReturnInsertInvoicewise")]
        public IHttpActionResult InsertInvoiceWise(SalesReturnInsert_dt model)
        {
            try
            {
                // Calls sp_SalesReturnInsertInvoicewise, the same procedure that Both calls.
                DapperHelper.ExecuteStoredProcedure("sp_SalesReturnInsertInvoicewise", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/TsalretuDetInsertBoth")]
        public IHttpActionResult BothTemp(TempsalretuInsertBoth_dt model)
        {
            try
            {

                    // The procedure here is sp_TempSalesReturnInsertBoth, which is not named after
                    // tsalretuDet like the other temporary-row routes.
                    DapperHelper.ExecuteStoredProcedure("sp_TempSalesReturnInsertBoth", model);
                  
                 return Ok();

            }
            catch (Exception ex)
            {
                // Only the message text leaves the server; the exception type and stack trace are
                // not included in the response.
                var msg = ex.Message;
                
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
                
            }
        }


        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/SalesReturnInsertBoth")]
        public IHttpActionResult Both(SalesReturnInsert_dt model)
        {
            try
            {
                // Both and InsertInvoiceWise send the same model type to the same procedure, so
                // the two routes act alike for a given body.
                DapperHelper.ExecuteStoredProcedure("sp_SalesReturnInsertInvoicewise", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }
    }
}
