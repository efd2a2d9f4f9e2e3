/*
 * Handles online shopping orders through stored procedures called via DapperHelper. Posting an
 * order inserts it, reads the saved order back by its new id, emails a notice to the office
 * address and a confirmation to the customer, and returns the saved row. Order lines are posted
 * one at a time to their own route. Two GET routes read orders, or their detail rows, by user id
 * and order id.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.OnlineCart;
using Newtonsoft.Json;

namespace Belmedor.Api.Belmedor.Controllers.OnlineCart
{
    public class OnlineShoppingOrderController : ApiController
    {
        [HttpPost]
        [Route("api/OnlineShoppingOrder")]
        public IHttpActionResult Post([FromBody] belmedor.api.Belmedor.Models.OnlineCart.OnlineShoppingOrder Model)
        {
            var Result = DapperHelper.QueryStoredProcedure<OnlineShoppingOrder1>("sp_onlineShoppingOrderInsert", Model);
            // The insert procedure's first returned row carries the new orderid, which the select
            // below needs.
            var orderid = Result.FirstOrDefault().orderid;
            // Re-reads the stored order by the new orderid with userid 0; this row supplies every
            // field used in both emails and in the response.
            var Result2 = DapperHelper.QueryStoredProcedure<OnlineShoppingOrder1>("sp_onlineShoppingOrderSelect", new { userid = 0, orderid = orderid }).FirstOrDefault();

            belmedor.api.Belmedor.Models.Function.SendEmail objsendmail = new belmedor.api.Belmedor.Models.Function.SendEmail();
            objsendmail.to = belmedor.api.Belmedor.ConfigSettings.Current.office_emailaddress;
            objsendmail.displayname = belmedor.api.Belmedor.ConfigSettings.Current.SmsFirmName;
            objsendmail.subject = Result2.firstname + ": " + "Online Shopping Request";
            // Customer-entered text is HTML-encoded before it goes into the HTML body, while the
            // order id and amount are added through ToString.
            objsendmail.body = "<b>Online Shopping Request</b>" + "<br />" + "<b>Customer Detail:</b>" + "<br /> \n\r\n" + Environment.NewLine +
                "Order Id: " + Result2.orderid.ToString() + " <br /> \r\n" + Environment.NewLine +
                "Name: " + HttpUtility.HtmlEncode(Result2.fullname) + " <br /> \r\n" + Environment.NewLine +
                "Address: " + HttpUtility.HtmlEncode(Result2.address) + "<br /> \r\n" + Environment.NewLine +
                "Amount: " + Result2.amount.ToString() + "<br /> \r\n" + Environment.NewLine +
                "Mobile: " + HttpUtility.HtmlEncode(Result2.phone) + "<br /> \r\n" + Environment.NewLine +
                "Email: " + HttpUtility.HtmlEncode(Result2.email) + "<br /> \r\n" + Environment.NewLine +
                "Message: " + HttpUtility.HtmlEncode(Result2.remarks) + "<br /> \r\n" + Environment.NewLine;

            // Any send failure is caught and ignored, so a mail problem never stops the order from
            // being returned.
            try { belmedor.api.Belmedor.Functions.EmailSendFunction.EmailSend(objsendmail); } catch { }

            // The same SendEmail object is reused: to, displayname, subject and body are all
            // overwritten for the customer's confirmation.
            objsendmail.to = Result2.email;
            objsendmail.displayname = belmedor.api.Belmedor.ConfigSettings.Current.SmsFirmName;
            objsendmail.subject = "Online Order Confirmation";
            objsendmail.body = "Dear " + Result2.firstname + ", Thanks for sending us your valuable order, we are reviewing your order and calling u shortly. " + belmedor.api.Belmedor.ConfigSettings.Current.SmsFirmName;

            // As with the office notice, a failed confirmation mail is ignored and the response is
            // still Ok.
            try { belmedor.api.Belmedor.Functions.EmailSendFunction.EmailSend(objsendmail); } catch { }
            return Ok(Result2);
        }

        [HttpPost]
        [Route("api/OnlineShoppingOrder/Item")]
        public IHttpActionResult ItemPost([FromBody] belmedor.api.Belmedor.Models.OnlineCart.OnlineShoppingOrderDetail Model)
        {
            // Replies 200 OK with no body once the detail insert procedure has run.
            var Result = DapperHelper.ExecuteStoredProcedure("sp_OnlineShoppingOrderDetailInsert", Model);
            return Ok();
        }

        [HttpGet]
        [Route("api/OnlineShoppingOrder")]
        public IHttpActionResult Get(int userid, int orderid)
        {
            var Result = DapperHelper.QueryStoredProcedure<OnlineShoppingOrder1>("sp_onlineShoppingOrderSelect", new { userid = userid, orderid = orderid });
            return Ok(Result);
        }

        [HttpGet]
        [Route("api/OnlineShoppingOrderByDetail")]
        public IHttpActionResult Get(int userid, int orderid, int detail)
        {
            // Only userid and orderid are passed to the detail procedure; the detail argument is
            // not sent.
            var Result = DapperHelper.QueryStoredProcedure<ShoppingOrderdetailSelectByUserid>("sp_onlineShoppingOrderdetailSelectByUserid", new { userid = userid, orderid = orderid });
            return Ok(Result);
        }
    }
}
