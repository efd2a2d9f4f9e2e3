/*
 * Takes sales and sales-return bills posted as JSON and forwards each one to a remote bill API
 * whose base address comes from configuration. On a "200" reply, it marks the local record as
 * synced through a stored procedure. Each posting action first cleans the PAN values and the
 * real-time flag, then sets the `type` field and calls a private helper. The helper reads `type`
 * only after the HTTP reply arrives, to choose the stored procedure, so the action must set it
 * before the call. Any failure becomes an HttpException with status 502, which leaves the action
 * before it returns anything.
 */
using belmedor.api.Belmedor;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.IRD;
using System;
using System.Web;
using System.Web.Mvc;

using System.Net.Http;
using System.Net.Http.Headers;
using belmedor.api.Belmedor.Controllers;
using System.Net.Mail;
using System.Data.SqlClient;

using belmedor.api.Belmedor.Helpers;
namespace ClientServerWebApi.Controllers
{
    public class IRDSendController : Controller
    {
        /// <summary>
        /// Holds the kind of document for the current request: SALES, OPD, RETURN or OPDRETURN. The
        /// helpers compare it after the remote call, and with the initial empty value no sync
        /// procedure runs.
        /// </summary>
        private string type = "";
        /// <summary>
        /// Read once when the controller instance is built, and used as the base address for the
        /// relative "api/bill" and "api/billreturn" paths.
        /// </summary>
        private string url = configvalue("IRD_CBMS_URL");
        /// <summary>
        /// Static because a field initializer cannot call an instance method. It returns the
        /// configured value as is.
        /// </summary>
        public static string configvalue(string item)
        {
            var value = belmedor.api.Belmedor.Functions.ConfigValues.ConfigValue(item);
            return value;
        }
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public JsonResult IRDSalesPost(BillViewModel1 inv_no)
        {
            type = "SALES";
            bool isrealtimevalue = false;
            // A PAN is kept only when it is exactly 9 characters. Null or any other length is sent
            // as an empty string, so an 8-character value becomes "".
            string seller_panvalue = inv_no.seller_pan == null ? "" : ((inv_no.seller_pan.Length == 9) ? inv_no.seller_pan : "");
            string buyer_panvalue = inv_no.buyer_pan == null ? "" : ((inv_no.buyer_pan.Length == 9) ? inv_no.buyer_pan : "");

            // Only 1 maps to true; 0, 2 or any other number sends false.
            if (inv_no.isrealtime == 1)
            {
                isrealtimevalue = true;
            }
            else
            {
                isrealtimevalue = false;
            }
            // DateTime.Now is the server's local time and is sent as datetimeClient. An exception
            // thrown by the helper passes straight through, so the Json line below is reached only
            // after the post and the stored procedure have succeeded.
            CBMSsalesPost(url, inv_no.username,inv_no.password, seller_panvalue, buyer_panvalue, inv_no.fiscal_year, inv_no.buyer_name, inv_no.invoice_number, inv_no.invoice_date, inv_no.total_sales, inv_no.taxable_sales_vat, inv_no.vat, inv_no.excisable_amount, inv_no.excise, inv_no.taxable_sales_hst, inv_no.hst, inv_no.amount_for_esf, inv_no.esf, inv_no.export_sales,inv_no.tax_exempted_sales,isrealtimevalue, DateTime.Now);
            // Echoes the received model back to the caller, not the remote reply.
            return Json(inv_no, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult IRDOPDSalesPost(BillViewModel1 inv_no)
        {
            // OPD makes the helper run sp_OpdBillIRDSync keyed by invoice number after a
            // successful post.
            type = "OPD";
            string seller_panvalue = inv_no.seller_pan == null ? "" : ((inv_no.seller_pan.Length == 9) ? inv_no.seller_pan : "");
            string buyer_panvalue = inv_no.buyer_pan == null ? "" : ((inv_no.buyer_pan.Length == 9) ? inv_no.buyer_pan : "");
            bool isrealtimevalue = false;

            if (inv_no.isrealtime == 1)
            {
                isrealtimevalue = true;
            }
            else
            {
                isrealtimevalue = false;
            }
            CBMSsalesPost(url, inv_no.username,inv_no.password, seller_panvalue, buyer_panvalue, inv_no.fiscal_year, inv_no.buyer_name, inv_no.invoice_number, inv_no.invoice_date, inv_no.total_sales, inv_no.taxable_sales_vat, inv_no.vat, inv_no.excisable_amount, inv_no.excise, inv_no.taxable_sales_hst, inv_no.hst, inv_no.amount_for_esf, inv_no.esf, inv_no.export_sales, inv_no.tax_exempted_sales, isrealtimevalue, DateTime.Now);
            return Json(inv_no, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult IRDSalesReturnPost(BillReturnViewModel1 inv_no)
        {
            // RETURN makes the return helper run sp_CrnoteIRDSync keyed by credit note number.
            type = "RETURN";
            string seller_panvalue = inv_no.seller_pan == null ? "" : ((inv_no.seller_pan.Length == 9) ? inv_no.seller_pan : "");
            string buyer_panvalue = inv_no.buyer_pan == null ? "" : ((inv_no.buyer_pan.Length == 9) ? inv_no.buyer_pan : "");
            bool isrealtimevalue = false;

            if (inv_no.isrealtime == 1)
            {
                isrealtimevalue = true;
            }
            else
            {
                isrealtimevalue = false;
            }
            CBMSsalesReturnPost(url, inv_no.username,inv_no.password, seller_panvalue, buyer_panvalue, inv_no.fiscal_year, inv_no.buyer_name, inv_no.ref_invoice_number, inv_no.credit_note_number, inv_no.credit_note_date, inv_no.reason_for_return, inv_no.total_sales, inv_no.taxable_sales_vat, inv_no.vat, inv_no.excisable_amount, inv_no.excise, inv_no.taxable_sales_hst, inv_no.hst, inv_no.amount_for_esf, inv_no.esf, inv_no.export_sales, inv_no.tax_exempted_sales, isrealtimevalue, DateTime.Now);
            return Json(inv_no, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult IRDSalesReturnPost1(BillReturnViewModel1 inv_no)
        {
            // Sets the same type as IRDOPDSalesReturnPost, so the two actions behave identically.
            type = "OPDRETURN";
            string seller_panvalue = inv_no.seller_pan == null ? "" : ((inv_no.seller_pan.Length == 9) ? inv_no.seller_pan : "");
            string buyer_panvalue = inv_no.buyer_pan == null ? "" : ((inv_no.buyer_pan.Length == 9) ? inv_no.buyer_pan : "");
            bool isrealtimevalue = false;

            if (inv_no.isrealtime == 1)
            {
                isrealtimevalue = true;
            }
            else
            {
                isrealtimevalue = false;
            }
            CBMSsalesReturnPost(url, inv_no.username, inv_no.password, seller_panvalue, buyer_panvalue, inv_no.fiscal_year, inv_no.buyer_name, inv_no.ref_invoice_number, inv_no.credit_note_number, inv_no.credit_note_date, inv_no.reason_for_return, inv_no.total_sales, inv_no.taxable_sales_vat, inv_no.vat, inv_no.excisable_amount, inv_no.excise, inv_no.taxable_sales_hst, inv_no.hst, inv_no.amount_for_esf, inv_no.esf, inv_no.export_sales, inv_no.tax_exempted_sales, isrealtimevalue, DateTime.Now);
            return Json(inv_no, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult IRDOPDSalesReturnPost(BillReturnViewModel1 inv_no)
        {
            // OPDRETURN makes the return helper run sp_OpdBillIRDSync with the credit note number.
            type = "OPDRETURN";
            string seller_panvalue = inv_no.seller_pan == null ? "" : ((inv_no.seller_pan.Length == 9) ? inv_no.seller_pan : "");
            string buyer_panvalue = inv_no.buyer_pan == null ? "" : ((inv_no.buyer_pan.Length == 9) ? inv_no.buyer_pan : "");
            bool isrealtimevalue = false;

            if (inv_no.isrealtime == 1)
            {
                isrealtimevalue = true;
            }
            else
            {
                isrealtimevalue = false;
            }
            CBMSsalesReturnPost(url, inv_no.username,inv_no.password, seller_panvalue, buyer_panvalue, inv_no.fiscal_year, inv_no.buyer_name, inv_no.ref_invoice_number, inv_no.credit_note_number, inv_no.credit_note_date, inv_no.reason_for_return, inv_no.total_sales, inv_no.taxable_sales_vat, inv_no.vat, inv_no.excisable_amount, inv_no.excise, inv_no.taxable_sales_hst, inv_no.hst, inv_no.amount_for_esf, inv_no.esf, inv_no.export_sales, inv_no.tax_exempted_sales, isrealtimevalue, DateTime.Now);
            return Json(inv_no, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the bill, posts it as JSON and blocks until the reply arrives. The reply body
        /// must be "200" before any local record is marked as synced. Both HTTP failure and any
        /// other body throw an HttpException with status 502.
        /// </summary>
        private void CBMSsalesPost(string url,string username, string password,string seller_pan, string buyer_pan, string fiscal_year, string buyer_name, string invoice_number, string invoice_date, double total_sales, double taxable_sales_vat, double vat, double excisable_amount, double excise, double taxable_sales_hst, double hst, double amount_for_esf, double esf, double export_sales, double tax_exempted_sales, bool isrealtime,DateTime datetimeClient)
        {            
            
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Advertises both JSON and multipart/form-data as acceptable reply types. The
                    // body is then only read as a string and compared with "200".
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("multipart/form-data"));
                // fiscal_year becomes "20" plus characters 2 to 3, then ".0" plus characters 4 to
                // 5, so "207879" gives "2078.079". A value shorter than 6 characters throws
                // ArgumentOutOfRangeException, and null throws NullReferenceException. Slashes in
                // invoice_date become dots, so "a/b/c" is sent as "a.b.c".
                BillViewModel bill = new BillViewModel()
                {
                    username = username,
                    password = password,
                    seller_pan = seller_pan,
                    buyer_pan = buyer_pan,
                    fiscal_year = "20" + fiscal_year.Substring(2, 2) + ".0" + fiscal_year.Substring(4, 2),
                    buyer_name = buyer_name,
                    invoice_number = invoice_number,
                    invoice_date = invoice_date.Replace("/", "."),
                    total_sales = total_sales,
                    taxable_sales_vat=taxable_sales_vat,
                    vat = vat,
                    excisable_amount=excisable_amount,
                    excise=excise,
                    taxable_sales_hst=taxable_sales_hst,
                    hst = hst,
                    amount_for_esf=amount_for_esf,
                    esf = esf,
                    export_sales=export_sales,
                    tax_exempted_sales = tax_exempted_sales,
                    isrealtime = isrealtime,
                    datetimeClient= datetimeClient


                };

                // By standard Uri resolution, a base without a trailing slash has its last path
                // segment replaced by the relative "api/bill".
                client.BaseAddress = new Uri(url);
                // Reading .Result blocks the request thread until the remote API responds.
                HttpResponseMessage response = client.PostAsJsonAsync("api/bill", bill).Result;
                if (response.IsSuccessStatusCode)
                {
                    var dataObjects1 = response.Content.ReadAsStringAsync();
                    // Success is the body "200", either bare or as a JSON string literal. Any
                    // other body, such as an error code, takes the error branch even though the
                    // HTTP status was a success.
                    if ((dataObjects1.Result == "200") || (dataObjects1.Result == "\"200\""))
                    {
                        Console.Write(dataObjects1.Result);
                        // The SALES and OPD checks are independent ifs. For any other type, the
                        // post still counts as successful but no record is updated.
                        if (type == "SALES") {
                            
                                DapperHelper.ExecuteStoredProcedure("sp_SalesIRDSync", new
                                {
                                    irdsynced = true,
                                    isrealtime = bill.isrealtime,
                                    invoiceno = bill.invoice_number
                                });
                            }
                                if (type == "OPD")
                                {
                                    DapperHelper.ExecuteStoredProcedure("sp_OpdBillIRDSync", new
                                    {
                                        irdsynced = true,
                                        isrealtime = bill.isrealtime,
                                        invoiceno = bill.invoice_number
                                    });

                                }
                        }
                        else
                        {
                            Console.Write("Error code " + dataObjects1.Result);
                            Console.ReadLine();
                            // Throws 502 carrying the returned body, for example "Error code 400"
                            // when the body is "400". The exception leaves the action before its
                            // Json result.
                            throw new HttpException(502, "Error code " + dataObjects1.Result);
                        }
                    }
                    else
                    {
                        Console.Write("Error");
                        Console.ReadLine();
                        // The numeric HTTP status goes into the message, so a 401 reply becomes
                        // "Error 401".
                        throw new HttpException(502, "Error " + (int)response.StatusCode);
                    }
                }
            
        }

        /// <summary>
        /// Follows the same flow as CBMSsalesPost, but sends to "api/billreturn" and keys the local
        /// update on the credit note number instead of the invoice number.
        /// </summary>
        private void CBMSsalesReturnPost(string url, string username, string password,string seller_pan, string buyer_pan, string fiscal_year, string buyer_name, string ref_invoice_number, string credit_note_number, string credit_note_date, string reason_for_return, double total_sales, double taxable_sales_vat, double vat, double excisable_amount, double excise, double taxable_sales_hst, double hst, double amount_for_esf, double esf, double export_sales, double tax_exempted_sales, bool isrealtime, DateTime datetimeClient)
        {
            
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Clear();
                    // Unlike the sales helper, this one accepts only JSON replies.
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // fiscal_year goes through the same substring conversion and needs at least 6
                // characters. Slashes in credit_note_date become dots.
                BillReturnViewModel billreturn = new BillReturnViewModel()
                {
                    username = username,
                    password = password,
                    seller_pan = seller_pan,
                    buyer_pan = buyer_pan,
                    fiscal_year = "20" + fiscal_year.Substring(2, 2) + ".0" + fiscal_year.Substring(4, 2),
                    buyer_name = buyer_name,
                    ref_invoice_number = ref_invoice_number,
                    credit_note_number = credit_note_number,
                    credit_note_date = credit_note_date.Replace("/", "."),
                    reason_for_return = reason_for_return,
                    total_sales = total_sales,
                    taxable_sales_vat = taxable_sales_vat,
                    vat = vat,
                    excisable_amount = excisable_amount,
                    excise = excise,
                    taxable_sales_hst = taxable_sales_hst,
                    hst = hst,
                    amount_for_esf = amount_for_esf,
                    esf = esf,
                    export_sales = export_sales,
                    tax_exempted_sales = tax_exempted_sales,
                    isrealtime = isrealtime,
                    datetimeClient= datetimeClient
                };

                   
                    client.BaseAddress = new Uri(url);
                    // Blocks on .Result, like the sales helper, until the remote API answers.
                    HttpResponseMessage response = client.PostAsJsonAsync("api/billreturn", billreturn).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        var dataObjects1 = response.Content.ReadAsStringAsync();
                        // Only "200" or "\"200\"" counts as accepted. Any other body falls to the
                        // 502 branch below.
                        if ((dataObjects1.Result == "200") || (dataObjects1.Result == "\"200\""))
                        {
                            Console.Write(dataObjects1.Result);

                        // Returns posted through IRDSalesReturnPost update the credit note table
                        // procedure, using the credit note number as the key.
                        if (type == "RETURN") {
                            
                                DapperHelper.ExecuteStoredProcedure("sp_CrnoteIRDSync", new
                                {
                                    irdsynced = true,
                                    isrealtime = billreturn.isrealtime,
                                    creditnote = billreturn.credit_note_number
                                });

                            
                        }

                        // OPD returns reuse sp_OpdBillIRDSync, but pass a creditnote parameter
                        // where the OPD sales path passes invoiceno.
                        if (type == "OPDRETURN")
                        {
                            DapperHelper.ExecuteStoredProcedure("sp_OpdBillIRDSync", new
                            {
                                irdsynced = true,
                                isrealtime = billreturn.isrealtime,
                                creditnote = billreturn.credit_note_number
                            });

                        }
                    }
                        else
                        {
                            Console.Write("Error code " + dataObjects1.Result);
                            Console.ReadLine();
                            // Throws 502 with the unexpected body text, which leaves the calling
                            // action before it returns.
                            throw new HttpException(502, "Error code " + dataObjects1.Result);
                        }
                    }
                    else
                    {
                        Console.Write("Error");
                        Console.ReadLine();
                        // A non-success HTTP status throws 502 with the numeric code, for example
                        // "Error 500".
                        throw new HttpException(502, "Error " + (int)response.StatusCode);
                    }
                }
            
            
        }

    }
   
}
