/*
 * Serves party-level sales reports through three GET endpoints. SelectSummary lists the party-wise
 * summary from sp_PartyWiseSalesSummary for a user, login and session. PartyInvoice takes a date
 * range, sales type, party code and firm and returns invoice rows from sp_PartyInvoice.
 * PartyInvoiceSum takes the same inputs and returns their totals from sp_PartyInvoiceSum. The two
 * invoice calls are independent, so a client that shows both makes two requests and must send
 * matching arguments to keep list and total in step. Every endpoint returns its rows as a 200 list
 * and turns any exception into a 500 with success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.Sales
{
    public class PartywiseSalesSummaryController : ApiController
    {
        #region Party Wise Sales Summary------ Page No.126

        [HttpGet]
        [Route("api/PartyWiseSalesSummary")]
        public IHttpActionResult SelectSummary(bool ic,int userid,int login_id,int session_id)
        {
            try
            {
                // Selection here rests on the user, login and session values and the flag ic, not
                // on dates.
                var list = DapperHelper.QueryStoredProcedure<PartywiseSalesSummary_dt>(@"sp_PartyWiseSalesSummary", new
                {
                    ic,
                    userid,
                    login_id,
                    session_id
                }).ToList();
                return Ok(list);
            }
            catch (Exception e)
            {
                var message = e.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }

        }

        #endregion
        #region Party Invoice Details------ Page No.128

        [HttpGet]
        [Route("api/PartyInvoiceDetails")]
        public IHttpActionResult PartyInvoice(DateTime init,DateTime final,string salestype,int pt_code, int firm)
        {
            try
            {
                // All five values come from the query string. salestype is a string passed through
                // unchanged, and pt_code picks the party.
                var list = DapperHelper.QueryStoredProcedure<PartyInvoice_dt>(@"sp_PartyInvoice", new
                {
                    init,
                    final,
                    salestype,
                    pt_code,
                    firm
                }).ToList();
                return Ok(list);
            }
            catch (Exception e)
            {
                var message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }

        }

        #endregion
        #region Party Invoice Details Sum------ Page No.128

        [HttpGet]
        [Route("api/PartyInvoiceDetailsSum")]
        public IHttpActionResult PartyInvoiceSum(DateTime init, DateTime final, string salestype, int pt_code, int firm)
        {
            try
            {
                // Takes the same five inputs as PartyInvoice, so this sum matches that list only
                // when both calls get identical values.
                var list = DapperHelper.QueryStoredProcedure<PartyInvoiceSum_dt>(@"sp_PartyInvoiceSum", new
                {
                    init,
                    final,
                    salestype,
                    pt_code,
                    firm
                }).ToList();
                return Ok(list);
            }
            catch (Exception e)
            {
                var message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }

        }

        #endregion
}
}
