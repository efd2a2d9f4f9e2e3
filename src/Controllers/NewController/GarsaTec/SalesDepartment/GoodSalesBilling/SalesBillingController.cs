/*
 * Exposes the billing endpoints of the sales department over ASP.NET Web API, and each action
 * hands its inputs to one stored procedure through DapperHelper. Read actions take query-string
 * values and return the procedure's rows as a JSON list. Write actions take a request-body model
 * and return an empty 200 once the procedure call finishes. The temporary sales-record actions
 * that read or total rows take the same userid, login_id and session_id values, so those three
 * values identify the working set they operate on. Every action turns any exception into a 500
 * response carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.GoodSalesBilling
{
    public class SalesBillingController : ApiController
    {

        /// <summary>
        /// Web API binds md_code, bulk_system and firm from the query string because they are
        /// simple types. Route templates match without regard to case, so the mixed casing of the
        /// route does not restrict callers.
        /// </summary>
        [HttpGet]
        [Route("api/getBatchbyMdcode")]
        public IHttpActionResult getBatchByMdCode(int md_code, string bulk_system, int firm)
        {
            try
            {
                // The anonymous object takes its property names from the method's parameter names,
                // so renaming a parameter changes the name handed to the procedure call. Calling
                // ToList enumerates the rows inside the try block, so a failure during enumeration
                // is caught here rather than during serialization.
                List<BatchSelect_dt> res = DapperHelper.QueryStoredProcedure<BatchSelect_dt>("sp_Batchselect", new { md_code, bulk_system, firm }).ToList();
                // When the procedure returns no rows, the response is a 200 with an empty JSON
                // array rather than a 404.
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                // The response body is an anonymous object serialized as {success: false, error:
                // message}, and clients can test the success flag. Successful actions return the
                // bare list without that flag, so the two shapes differ.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// Callers reach this action through the route name, not the method name. cc_charge is a
        /// float while disc is a double, so cc_charge keeps only about seven significant digits
        /// before it reaches the procedure.
        /// </summary>
        [HttpGet]
        [Route("api/TempSalrecTotal")]
        public IHttpActionResult TempSalrecSum(double disc, float cc_charge, int cnt, string cc, int userid, int login_id, int session_id)
        {
            try
            {
                List<TempSalrecSum_dt> res = DapperHelper.QueryStoredProcedure<TempSalrecSum_dt>("sp_TempSalrecTotal", new { disc, cc_charge, cnt, cc, userid, login_id, session_id }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// The action is selected by its route attribute, so the method name Post carries no
        /// meaning for routing. No null check is made, so an empty or unparseable body reaches the
        /// helper as a null model.
        /// </summary>
        [HttpPost]
        [Route("api/tempSalrecInsert")]
        public IHttpActionResult Post(TempSalrecInsert_dt model)
        {
            try
            {
                // The public properties of the model supply the procedure's inputs. The same model
                // type also feeds the fetch-insert, edit and fetch-edit actions, so a change to it
                // affects all four calls.
                DapperHelper.ExecuteStoredProcedure("sp_tempSalrecInsert", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// This action is identical to Post apart from the procedure it calls, so callers choose
        /// between the two paths only by the route they post to.
        /// </summary>
        [HttpPost]
        [Route("api/tempsalrecFetchInsert")]
        public IHttpActionResult FetchPost(TempSalrecInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_tempsalrecFetchInsert", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// The rows come back for the same userid, login_id and session_id triple that
        /// TempSalrecTotal takes, so a client reads and totals the same working set by sending
        /// matching values to both actions.
        /// </summary>
        [HttpGet]
        [Route("api/tempSalrecSelect")]
        public IHttpActionResult tempTableGet(int userid, int login_id, int session_id)
        {
            try
            {
                List<TempSalrecGet_dt> res = DapperHelper.QueryStoredProcedure<TempSalrecGet_dt>("sp_tempSalrecSelect", new { userid, login_id, session_id }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// This edit arrives as a POST with a body, not as a PUT, so clients must post the whole
        /// TempSalrecInsert_dt model.
        /// </summary>
        [HttpPost]
        [Route("api/tempSalrecEditbySn")]
        public IHttpActionResult Update(TempSalrecInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_tempSalrecEditbySn", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        [HttpPost]
        [Route("api/tempSalrecFetchEdit")]
        public IHttpActionResult FetchUpdate(TempSalrecInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_tempSalrecFetchEdit", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// The delete is a POST, and its key values come from a TPurchDetDelete_dt body rather than
        /// from the URL.
        /// </summary>
        [HttpPost]
        [Route("api/tempSalrecDeleteBySn")]
        public IHttpActionResult DeleteBySn(TPurchDetDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_tempsalrecDeletebysn", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// The key values come from a TPurchDetDeleteByMdcode_dt body and go straight to the
        /// procedure without any check here.
        /// </summary>
        [HttpPost]
        [Route("api/tempsalrecDeletebyMdcode")]
        public IHttpActionResult DeleteByMdcode(TPurchDetDeleteByMdcode_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_tempsalrecDeletebyMdcode", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// A DeleteFromTempTable_dt body supplies the values, and this action returns the same
        /// empty 200 whether or not the procedure removes any rows.
        /// </summary>
        [HttpPost]
        [Route("api/tempsalrecDeleteByUserid")]
        public IHttpActionResult DeleteAllByUserid(DeleteFromTempTable_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_tempsalrecDeleteByUserid", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// Two methods are named SalesInsert and are told apart by parameter type: this one takes
        /// SalesInsertAll_dt and the other takes SalesInsert_dt. Web API tells the two actions
        /// apart by their distinct route attributes, so giving them the same route would make the
        /// selection ambiguous.
        /// </summary>
        [HttpPost]
        [Route("api/SalesInsertFromtempsalrec")]
        public IHttpActionResult SalesInsert(SalesInsertAll_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_SalesInsertFromtempSalrec", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// inv_no is bound from the query string as text and passed on unchanged.
        /// </summary>
        [HttpGet]
        [Route("api/GoodSalesReport")]
        public IHttpActionResult Report(string inv_no)
        {
            try
            {
                List<GoodSalesReport_dt> res = DapperHelper.QueryStoredProcedure<GoodSalesReport_dt>("sp_GoodSalesReport", new { inv_no }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// The body model is handed as-is to a different procedure than the temp-record inserts
        /// use.
        /// </summary>
        [HttpPost]
        [Route("api/SalrecInsert")]
        public IHttpActionResult SalrecInsert(SalrecInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_SalrecInsert", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// This action posts a SalesInsert_dt to a different procedure and route than the
        /// SalesInsertAll_dt overload above.
        /// </summary>
        [HttpPost]
        [Route("api/SalesInsert")]
        public IHttpActionResult SalesInsert(SalesInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_SalesInsert", model);
                return Ok();
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }
    }

}
