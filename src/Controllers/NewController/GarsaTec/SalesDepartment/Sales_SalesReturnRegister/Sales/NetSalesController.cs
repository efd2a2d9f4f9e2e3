/*
 * Pairs a write and a read for the net sales credit, cash and party ledger. Post hands the
 * body-bound model to sp_NetSalesCreditCashPartyLedgerPan and answers with an empty 200. Select
 * returns rows from sp_NetSalesCreditCashPartyLedgerSelect for a user and account code. Each
 * method maps any exception to a 500 whose body holds success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.Sales
{
    public class NetSalesController : ApiController
    {
        #region NetSalesCreditCashPartyLedger------- Page No.102

        [HttpPost]
        [Route("api/NetSalesCreditCashPartyLedgerPan")]
        public IHttpActionResult Post(NetSalesInsert_dt model)
        {
            try
            {

                // The model goes over as it is, so the procedure receives whatever its properties
                // hold. No result is read, so the caller learns only whether the call threw.
                DapperHelper.ExecuteStoredProcedure(@"sp_NetSalesCreditCashPartyLedgerPan", model);

                return Ok();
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

        [HttpGet]
        [Route("api/NetSalesCreditCashPartyLedgerselect")]
        public IHttpActionResult Select(int userid,int ac_code)
        {
            try
            {
                var list = DapperHelper.QueryStoredProcedure<NetSalesSelect_dt>(@"sp_NetSalesCreditCashPartyLedgerSelect", new
                {
                    userid,
                    ac_code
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
