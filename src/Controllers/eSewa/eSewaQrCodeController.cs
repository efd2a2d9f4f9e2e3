/*
 * Issues eSewa/Fonepay dynamic QR codes for stored online-payment records, returns them as base64
 * JPEG images and tracks each payment's status. All and Get load a payment row and copy its values
 * into the controller's instance fields. EsewaPost then reads those fields when no QR message is
 * stored yet, requests one from the merchant API, renders it and saves it back. StatusVerifyUpdate
 * asks the server for its clock, marks a payment expired after three minutes or otherwise lets
 * StatusVeify poll the status API, then writes the outcome through the same status procedure that
 * Cancel uses. Every hash is an uppercase-hex HMAC-SHA512 of comma-joined values.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.eSewa;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web.Http;


namespace belmedor.api.Belmedor.Controllers.eSewa
{
    /// <summary>
    /// Web API controller whose actions share per-instance fields; Web API normally builds a new
    /// controller for each request, so values set in one action are seen only by methods called
    /// within that same request.
    /// </summary>
    public class eSewaQrCodeController : ApiController
    {
        /// <summary>
        /// Request-scoped copies of the loaded payment row. All or Get fill them, and EsewaPost
        /// reads them, so EsewaPost must run after one of those loaders in the same instance.
        /// </summary>
        public int sn;
        public string _prn;
        public string _remarks1;
        public string _remarks2;
        public string qrcode;
        public string _firmname;
        public string _address;
        public string _tel;
        public string _customername;
        public string _post_date;
        /// <summary>
        /// Set by StatusVeify from the status API response and then read by StatusVerifyUpdate. It
        /// stays null if StatusVeify never reaches a response.
        /// </summary>
        public string paymentStatus;
        public string fonepayTraceId;
        /// <summary>
        /// Signs text with HMAC-SHA512 keyed by the UTF-8 bytes of secretKey. It returns the
        /// 64-byte digest as 128 uppercase hex characters, the format every hash endpoint below
        /// produces and compares.
        /// </summary>
        public static string generateHash(string secretKey, string text)
        {
            StringBuilder stringBuilder = new StringBuilder();

            String hashText = "";
            byte[] secretKeyBytes
                = System.Text.Encoding.UTF8.GetBytes(secretKey);
            byte[] inputBytes
                = System.Text.Encoding.UTF8.GetBytes(text);
            using (var hmac = new HMACSHA512(secretKeyBytes))
            {
                hashText = bytesToHex(hmac.ComputeHash(inputBytes));

            }

            return hashText;
        }
        /// <summary>
        /// Writes two hex digits per byte, high nibble first. For example, byte 171 (0xAB) gives
        /// 171&gt;&gt;4 = 10, which is 'A', and 171&amp;0xF = 11, which is 'B', so the output is
        /// "AB". The output length is always twice the input length.
        /// </summary>
        public static String bytesToHex(byte[] Bytes)
        {

            StringBuilder stringBuilder = new StringBuilder(Bytes.Length * 2);
            String HexAlphabet = "0123456789ABCDEF";
            foreach (byte b in Bytes)
            {
                // The shift leaves 0..15 for any byte, so both indexes stay inside the
                // 16-character alphabet.
                stringBuilder.Append(HexAlphabet[(int)(b >> 4)]);
                stringBuilder.Append(HexAlphabet[(int)(b & 0xF)]);
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// The trailing ".." makes the SQL Server prefix "database.." so that stored procedure
        /// names resolve in that database's default schema.
        /// </summary>
        private string other_databae = ConfigurationManager.AppSettings["other_database"] + "..";
        /// <summary>
        /// Live credentials and merchant code. _secretkey is the key EsewaPost and StatusVeify sign
        /// with in both modes.
        /// </summary>
        public string ESEWA_USERNAME = ConfigurationManager.AppSettings["ESEWA_USERNAME"];
        public string ESEWA_PASSWORD = ConfigurationManager.AppSettings["ESEWA_PASSWORD"];
        public string _secretkey = ConfigurationManager.AppSettings["ESEWA_SECRETKEY"];
        public string ESEWA_MERCHANT_CODE = ConfigurationManager.AppSettings["ESEWA_MERCHANT_CODE"];

        /// <summary>
        /// Development counterparts, used when the MODE setting is anything other than exactly
        /// "LIVE".
        /// </summary>
        public string ESEWA_DEV_USERNAME = ConfigurationManager.AppSettings["ESEWA_DEV_USERNAME"];
        public string ESEWA_DEV_PASSWORD = ConfigurationManager.AppSettings["ESEWA_DEV_PASSWORD"];
        public string _secretkeyDEV = ConfigurationManager.AppSettings["ESEWA_DEV_SECRETKEY"];
        public string _merchant_code_dev = ConfigurationManager.AppSettings["ESEWA_DEV_MERCHANT_CODE"];
        public string _prn_dev = ConfigurationManager.AppSettings["ESEWA_DEV_PRN"];
        /// <summary>
        /// Per-request values chosen by mode in All, Get or StatusVeify before any outgoing call
        /// uses them.
        /// </summary>
        public string _amount = "";
        public string _username = "";
        public string _password = "";
        public string _merchant_code = "";
        /// <summary>
        /// Starts as the live QR-download URL. All and Get overwrite it for the current mode before
        /// EsewaPost posts to it.
        /// </summary>
        public string _strUrl = ConfigurationManager.AppSettings["FONEPAY_MERCHANT_URL"] + "api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrDownload";
        /// <summary>
        /// Renders qrcode as a 300x300 QR image with no margin and no human-readable text. The
        /// image is encoded as JPEG in memory and returned as a base64 string, without a data-URI
        /// prefix.
        /// </summary>
        private string QRCodeGenerate(string qrcode)
        {
            var barcodeWriter = new ZXing.BarcodeWriter();
            barcodeWriter.Format = ZXing.BarcodeFormat.QR_CODE;
            barcodeWriter.Options = new ZXing.Common.EncodingOptions
            {
                Height = 300,
                Width = 300,
                Margin = 0,
                PureBarcode = true
            };

            var barcode = barcodeWriter.Write(qrcode);


            using (MemoryStream memoryStream = new MemoryStream())
            {
                barcode.Save(memoryStream, ImageFormat.Jpeg);
                byte[] bytes = memoryStream.ToArray();
                string newbase64 = Convert.ToBase64String(bytes);
                return newbase64;
            }
        }

        /// <summary>
        /// Returns the HMAC of a bank-payment request. The key is the live or dev secret, depending
        /// on whether MODE equals "LIVE" (case-sensitive).
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.Route("api/eSewaQrCode/FonePayBankGenerateHash")]
        [System.Web.Http.HttpGet]
        public IHttpActionResult FonePayBankGenerateHash(
              string PID
            , string MD
            , string PRN
            , string AMT
            , string CRN
            , string DT
            , string R1
            , string R2
            , string RU)
        {
            string text_hash = "";
            string fonepaymsgret = ConfigurationManager.AppSettings["FONEPAY_RU_URL"];
            string mode = ConfigurationManager.AppSettings["MODE"];
            if (mode == "LIVE")
            {
                text_hash = ConfigurationManager.AppSettings["ESEWA_SECRETKEY"];

            }
            else
            {
                text_hash = ConfigurationManager.AppSettings["ESEWA_DEV_SECRETKEY"];
            }
            // Nine comma-joined values form the signed text. The final value is the FONEPAY_RU_URL
            // setting rather than the RU argument, so the returned hash matches that configured
            // return URL.
            string text = PID + "," + MD + "," + PRN + "," + AMT + "," + CRN + "," + DT + "," + R1 + "," + R2 + "," + fonepaymsgret;

            string hashText = generateHash(text_hash, text);
            return Ok(hashText);
        }
        /// <summary>
        /// Recomputes the hash over the nine callback values and reports whether it equals DV. The
        /// result is a bool, not the hash.
        /// </summary>
        [System.Web.Http.Route("api/eSewaQrCode/FonePayBankVerifyHash")]
        [System.Web.Http.HttpGet]
        public IHttpActionResult FonePayBankVerifyHash(
              string PRN
            , string PID
            , string PS
            , string RC
            , string UID
            , string BC
            , string INI
            , string P_AMT
            , string R_AMT
            , string DV)
        {
            string text_hash = "";
            string mode = ConfigurationManager.AppSettings["MODE"];
            if (mode == "LIVE")
            {
                text_hash = ConfigurationManager.AppSettings["ESEWA_SECRETKEY"];

            }
            else
            {
                text_hash = ConfigurationManager.AppSettings["ESEWA_DEV_SECRETKEY"];
            }
            // The order here must match the order used to produce DV. Any field out of place or
            // missing changes the digest and yields false.
            string text = PRN + "," + PID + "," + PS + "," + RC + "," + UID + "," + BC + "," + INI + "," + P_AMT + "," + R_AMT;

            string hashText = generateHash(text_hash, text);
            // Case is ignored because bytesToHex emits uppercase digits, while DV may arrive in
            // lowercase.
            return Ok(string.Equals(hashText, DV, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// HTTP form of FonePayBankVerifyHashGenerate: both sign the same five comma-joined values
        /// with the mode-selected secret.
        /// </summary>
        [System.Web.Http.Route("api/eSewaQrCode/FonePayBankVerifyHash1")]
        [System.Web.Http.HttpGet]
        public IHttpActionResult FonePayBankVerifyHash1(
              string PID
            , string AMT
            , string PRN
            , string BID
            , string UID
            )
        {
            string text_hash = "";
            string mode = ConfigurationManager.AppSettings["MODE"];
            if (mode == "LIVE")
            {
                text_hash = ConfigurationManager.AppSettings["ESEWA_SECRETKEY"];

            }
            else
            {
                text_hash = ConfigurationManager.AppSettings["ESEWA_DEV_SECRETKEY"];
            }
            string text = PID + "," + AMT + "," + PRN + "," + BID + "," + UID;

            string hashText = generateHash(text_hash, text);
            
            return Ok(hashText);
        }
        /// <summary>
        /// Static form callable without a request; it uses the same mode switch and field order as
        /// FonePayBankVerifyHash1.
        /// </summary>
        public static string FonePayBankVerifyHashGenerate(
              string PID
            , string AMT
            , string PRN
            , string BID
            , string UID
            )
        {
            string text_hash = "";
            string mode = ConfigurationManager.AppSettings["MODE"];
            if (mode == "LIVE")
            {
                text_hash = ConfigurationManager.AppSettings["ESEWA_SECRETKEY"];

            }
            else
            {
                text_hash = ConfigurationManager.AppSettings["ESEWA_DEV_SECRETKEY"];
            }
            string text = PID + "," + AMT + "," + PRN + "," + BID + "," + UID;

            string hashText = generateHash(text_hash, text);
            return hashText;
        }

        /// <summary>
        /// Loads payment rows for a counter and returns them together with a QR image for the first
        /// row. The image comes from the stored QR message if there is one; otherwise EsewaPost
        /// requests a new one.
        /// </summary>
        [System.Web.Http.Route("api/eSewaQrCode/All/{counter}")]
        [System.Web.Http.HttpGet]
        public IHttpActionResult All(int counter)
        {
            // The result is materialised so that the repeated FirstOrDefault calls below do not
            // re-run the query.
            var data = DapperHelper.QueryStoredProcedure<PaymentOnline>(other_databae + "sp_OnlinePyamentSelectAll",
            new { counter = counter }).ToList(); ;

            string imgbase64 = "";
            // With no rows, FirstOrDefault returns null and the first member access throws. The
            // empty catch then leaves this and every later field at its previous value.
            try
            {
                _amount = data.FirstOrDefault().amount.ToString();
                string mode = ConfigurationManager.AppSettings["MODE"];
                // In live mode the merchant code comes from the row; in dev mode it comes from
                // configuration. The PRN always comes from the row.
                if (mode == "LIVE")
                {
                    _username = ESEWA_USERNAME;
                    _password = ESEWA_PASSWORD;
                    _merchant_code = data.FirstOrDefault().merchentcode;
                    _prn = data.FirstOrDefault().prn;
                }
                else
                {
                    _username = ESEWA_DEV_USERNAME;
                    _password = ESEWA_DEV_PASSWORD;
                    _merchant_code = _merchant_code_dev;
                    _prn = data.FirstOrDefault().prn;
                }
                _remarks1 = data.FirstOrDefault().remarks1;
                _remarks2 = data.FirstOrDefault().remarks2;
                sn = data.FirstOrDefault().sn;
                qrcode = data.FirstOrDefault().qrcode;
                _firmname = data.FirstOrDefault().firmname;
                _address = data.FirstOrDefault().address;
                _tel = data.FirstOrDefault().telephone;
                _customername = data.FirstOrDefault().name;
                _post_date = data.FirstOrDefault().postdate.ToString();
                if (mode == "LIVE")
                {
                    _strUrl = ConfigurationManager.AppSettings["FONEPAY_MERCHANT_URL"] + "api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrDownload";

                }
                else
                {
                    //dev url for API calling
                    _strUrl = ConfigurationManager.AppSettings["FONEPAY_DEV_MERCHANT_URL"] + "convergent-merchant-web/api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrDownload";
                }
            }
            catch (Exception ex)
            {
            }
            imgbase64 = "";
            // A null or empty stored QR message triggers a call to the merchant API. Unlike Get,
            // nothing here catches a failure from EsewaPost, so it reaches the Web API pipeline.
            if (qrcode == null)
            {
                imgbase64 = EsewaPost();
            }
            else
            {
                if (qrcode.Length == 0)
                {
                    imgbase64 = EsewaPost();
                }
                else
                {
                    imgbase64 = QRCodeGenerate(qrcode);
                }
            }


            return Ok(new { data, imgbase64 });
        }
        /// <summary>
        /// Same flow as All, but for a single invoice number. If rendering or the remote call
        /// fails, the row data is still returned with an empty imgbase64.
        /// </summary>
        [System.Web.Http.Route("api/eSewaQrCode/{inv_no}")]
        [System.Web.Http.HttpGet]
        public IHttpActionResult Get(string inv_no)
        {
            // The sequence is not materialised, so each FirstOrDefault below enumerates the query
            // result again.
            var data = DapperHelper.QueryStoredProcedure<PaymentOnline>(other_databae + "sp_OnlinePyamentSelect",
             new { inv_no = inv_no });

            string imgbase64;
            try
            {
                _amount = data.FirstOrDefault().amount.ToString();
                string mode = ConfigurationManager.AppSettings["MODE"];
                if (mode == "LIVE")
                {
                    _username = ESEWA_USERNAME;
                    _password = ESEWA_PASSWORD;
                    _merchant_code = data.FirstOrDefault().merchentcode;
                    _prn = data.FirstOrDefault().prn;
                }
                else
                {
                    _username = ESEWA_DEV_USERNAME;
                    _password = ESEWA_DEV_PASSWORD;
                    _merchant_code = _merchant_code_dev;
                    _prn = data.FirstOrDefault().prn;
                }
                _remarks1 = data.FirstOrDefault().remarks1;
                _remarks2 = data.FirstOrDefault().remarks2;
                sn = data.FirstOrDefault().sn;
                qrcode = data.FirstOrDefault().qrcode;
                _firmname = data.FirstOrDefault().firmname;
                _address = data.FirstOrDefault().address;
                _tel = data.FirstOrDefault().telephone;
                _customername = data.FirstOrDefault().name;
                _post_date = data.FirstOrDefault().postdate.ToString();
                if (mode == "LIVE")
                {
                    _strUrl = ConfigurationManager.AppSettings["FONEPAY_MERCHANT_URL"] + "api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrDownload";

                }
                else
                {
                    //dev url for API calling
                    _strUrl = ConfigurationManager.AppSettings["FONEPAY_DEV_MERCHANT_URL"] + "convergent-merchant-web/api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrDownload";
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                // The single check covers both the null and the empty case that All tests
                // separately.
                if (string.IsNullOrEmpty(qrcode))
                {
                    imgbase64 = EsewaPost();
                }
                else
                {
                    imgbase64 = QRCodeGenerate(qrcode);
                }
            }
            catch (Exception ex)
            {
                imgbase64 = "";
            }
            return Ok(new { data, imgbase64 });
        }

        /// <summary>
        /// Requests a dynamic QR from the merchant API using the values All or Get stored in the
        /// instance fields. It renders the returned qrMessage and stores it against sn. It returns
        /// the base64 image or throws on a failed call.
        /// </summary>
        public string EsewaPost()
        {
            var strUrl = "";


            strUrl = _strUrl;
            WebRequest request = WebRequest.Create(strUrl);
            request.Method = "POST";
            request.ContentType = "application/json";


            String amount = _amount;
            String remarks1 = _remarks1;
            String remarks2 = _remarks2;
            String prn = _prn;
            String merchantCode = _merchant_code;
            String userName = _username;
            String password = _password;

            // The validation hash covers amount, prn, merchantCode, remarks1 and remarks2 in that
            // order. All five fields must match the values sent in the payload.
            var hashs = generateHash(_secretkey, amount + "," + prn + "," + merchantCode + "," + remarks1 + "," + remarks2);
            String dataValidation = hashs;
            String rawData = "{\"amount\":\"" + amount + "\",\"remarks1\":\"" + remarks1 + "\",\"remarks2\":\"" + remarks2 + "\",\"prn\":\"" + prn + "\",\"merchantCode\":\"" + merchantCode + "\","
            + "\"dataValidation\":\"" + dataValidation + "\",\"username\":\"" + userName + "\",\"password\":\"" + password + "\" }";


            // This serialized object is the body actually sent. Its field values match the fields
            // hashed above.
            eSewaQRPayLoad_dt dtt = new eSewaQRPayLoad_dt();
            dtt.amount = amount;
            dtt.remarks1 = remarks1;
            dtt.remarks2 = remarks2;
            dtt.prn = prn;
            dtt.merchantCode = merchantCode;
            dtt.dataValidation = dataValidation;
            dtt.username = userName;
            dtt.password = password;
            string djson = JsonConvert.SerializeObject(dtt);
            var content = new StringContent(djson, Encoding.UTF8, "application/json");

            string imgbase64 = "";
            using (var client = new HttpClient())
            {
                // The call blocks on .Result. EnsureSuccessStatusCode throws on any non-2xx
                // response, so the database update below happens only after a successful call.
                var response = client.PostAsync(_strUrl, content).Result;
                response.EnsureSuccessStatusCode();
                string responseString = response.Content.ReadAsStringAsync().Result;
                var dd = JsonConvert.DeserializeObject<eSewaQRCodeResult_dt>(responseString);
                var newqrcodeGeneorate = QRCodeGenerate(dd.qrMessage);
                string socketurl = dd.thirdpartyQrWebSocketUrl;
                imgbase64 = newqrcodeGeneorate;
                // This procedure name has no other_databae prefix, so it runs in the connection's
                // default database. The stored message lets later Get or All calls render the QR
                // locally instead of calling the API again.
                DapperHelper.ExecuteStoredProcedure("sp_OnlinePaymentQrCodeUpdate",
                   new { qrCodeMessage = dd.qrMessage, sn = sn, apiUser = ESEWA_USERNAME, apiPassword = ESEWA_PASSWORD }); 
            }
            return imgbase64;
        }

        /// <summary>
        /// Posts prn, merchant code and credentials to the QR status API and copies the reported
        /// paymentStatus and fonepayTraceId into the instance fields. It does nothing when the
        /// invoice has no row.
        /// </summary>
        private void StatusVeify(string inv_no)
        {
            var data = DapperHelper.QueryStoredProcedure<PaymentOnline>(other_databae + "sp_OnlinePyamentSelect",
            new { inv_no = inv_no });
            if (data.ToList().Count > 0)
            {
                string strUrl = "";
                string mode = ConfigurationManager.AppSettings["MODE"];
                if (mode == "LIVE")
                {
                    strUrl = ConfigurationManager.AppSettings["FONEPAY_MERCHANT_URL"] + "api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrGetStatus";
                }
                else
                {
                    strUrl = ConfigurationManager.AppSettings["FONEPAY_DEV_MERCHANT_URL"] + "convergent-merchant-web/api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrGetStatus";
                }
                WebRequest request = WebRequest.Create(strUrl);
                request.Method = "POST";
                request.ContentType = "application/json";
                if (mode == "LIVE")
                {
                    _username = ESEWA_USERNAME;
                    _password = ESEWA_PASSWORD;
                    _merchant_code = data.FirstOrDefault().merchentcode;
                    _prn = data.FirstOrDefault().prn;
                }
                else
                {
                    _username = ESEWA_DEV_USERNAME;
                    _password = ESEWA_DEV_PASSWORD;
                    _merchant_code = _merchant_code_dev;
                    _prn = data.FirstOrDefault().prn;
                }
                String prn = _prn;
                String merchantCode = _merchant_code;
                String userName = _username;
                String password = _password;

                // The status request signs only prn and merchantCode, in that order, with the live
                // secret field.
                var hashs = generateHash(_secretkey, prn + "," + merchantCode);
                String dataValidation = hashs;
                String rawData = "{\"prn\":\"" + prn + "\",\"merchantCode\":\"" + merchantCode + "\","
                + "\"dataValidation\":\"" + dataValidation + "\",\"username\":\"" + userName + "\",\"password\":\"" + password + "\" }";

                // Parsing the hand-built JSON and re-serialising it produces indented text. A
                // quote character in any value would make the parse throw before any request is
                // sent.
                string beauty = JToken.Parse(rawData).ToString(Newtonsoft.Json.Formatting.Indented);
                // These ServicePointManager settings are process-wide and affect every later HTTP
                // connection in the application, not just this request.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.DefaultConnectionLimit = 9999;
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    var sp = ServicePointManager.SecurityProtocol;
                    streamWriter.Write(beauty);
                    streamWriter.Flush();
                    // The body must be completely written and the stream closed before GetResponse
                    // sends the request.
                    streamWriter.Close();
                    try
                    {
                        var httpResponse = (HttpWebResponse)request.GetResponse();
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var result = streamReader.ReadToEnd();
                            dynamic jsonstatus = JObject.Parse(result);

                            // A reported "failed" is stored as an empty string; any other value,
                            // including null, is copied as returned.
                            if (jsonstatus.paymentStatus == "failed")
                            {
                                paymentStatus = "";
                            }
                            else
                            {
                                paymentStatus = jsonstatus.paymentStatus;
                            }
                            fonepayTraceId = jsonstatus.fonepayTraceId;

                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Decides a payment's state from elapsed time and the status API, and persists terminal
        /// states. It returns the status along with the times used in the decision.
        /// </summary>
        [System.Web.Http.Route("api/eSewaQrCode/StatusVerifyUpdate/")]
        [System.Web.Http.HttpGet]
        public IHttpActionResult StatusVerifyUpdate(
            string inv_no, DateTime postdate
            )
        {
            // Elapsed time is measured with the database server's clock via sp_serverdate, so the
            // web server's clock does not affect the result.
            var ddatenow = DapperHelper.QuerySqlStatment<d>("sp_serverdate",
                null);
            var ndate = ddatenow.FirstOrDefault().ddate;

            bool isok = true;
            var spantime = ndate.Subtract(postdate);
            if (isok)
            {


                // Strictly more than three minutes means expired. For example, a postdate of
                // 10:00:00 with a server time of 10:03:30 gives 3.5 minutes and is expired, while
                // exactly 10:03:00 gives 3.0 minutes and still queries the status API.
                // fonepayTraceId is still null on this path.
                if (spantime.TotalMinutes > 3)
                {
                    isok = false;
                    paymentStatus = "Expired";
                    try
                    {
                        DapperHelper.ExecuteStoredProcedure(other_databae + "sp_onlinepaymentStausUpdate",
                            new { jsonstatus = "expired", inv_no = inv_no, fonepayTraceId = fonepayTraceId });
                    }
                    catch (Exception ex)
                    {

                    }
                }
                else
                {
                    // StatusVeify must run first because it sets the paymentStatus and
                    // fonepayTraceId values tested and saved below.
                    StatusVeify(inv_no);//Then call statusveify
                    // Only "success" or "failed" writes to the record. Any other value, such as a
                    // pending status or the empty string, leaves the stored status unchanged.
                    if (paymentStatus == "success" || paymentStatus == "failed")
                    {
                        isok = false;
                        if (paymentStatus == "failed")
                        {
                            try
                            {
                                // A failed payment is saved with an empty status string rather
                                // than the word "failed".
                                DapperHelper.ExecuteStoredProcedure(other_databae + "sp_onlinepaymentStausUpdate",
                                    new { jsonstatus = "", inv_no = inv_no, fonepayTraceId = fonepayTraceId });
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        if (paymentStatus == "success")
                        {
                            try
                            {
                                DapperHelper.ExecuteStoredProcedure(other_databae + "sp_onlinepaymentStausUpdate",
                                    new { jsonstatus = "success", inv_no = inv_no, fonepayTraceId = fonepayTraceId });
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                }
            }
            return Ok(new { inv_no, paymentStatus, fonepayTraceId, postdate, ndate, spantime });
        }
        /// <summary>
        /// Marks a payment cancelled by passing sn as the procedure's inv_no parameter and 0 as the
        /// trace id. Database errors are not caught here.
        /// </summary>
        [System.Web.Http.Route("api/eSewaQrCode/Cancel/{sn}")]
        [System.Web.Http.HttpPost]
        public IHttpActionResult Cancel(
            int sn
            )
        {

            DapperHelper.ExecuteStoredProcedure(
                other_databae + "sp_onlinepaymentStausUpdate",
                new { jsonstatus = "cancel", inv_no = sn, fonepayTraceId = 0 });
            return Ok();
        }
        /// <summary>
        /// Holds the single ddate column returned by sp_serverdate.
        /// </summary>
        public class d
        {
            public DateTime ddate { get; set; }
        }


        /// <summary>
        /// Row shape for the payment select procedures; Dapper fills each property from the result
        /// column with the same name.
        /// </summary>
        private class PaymentOnline
        {
            public int sn { get; set; }
            public DateTime postdate { get; set; }
            public string computername { get; set; }
            public string merchentcode { get; set; }
            public string prn { get; set; }
            /// <summary>
            /// Decimal amount; All and Get send it as text using its ToString form under the
            /// current culture.
            /// </summary>
            public decimal amount { get; set; }
            public string remarks1 { get; set; }
            public string remarks2 { get; set; }
            public string username { get; set; }
            public string _password { get; set; }
            public string _status { get; set; }
            public bool _salesstatus { get; set; }
            public bool _paymentstatus { get; set; }
            /// <summary>
            /// Stored QR message. When it is non-empty, the image is rendered locally and no API
            /// call is made.
            /// </summary>
            public string qrcode { get; set; }
            public string firmname { get; set; }
            public string address { get; set; }
            public string telephone { get; set; }
            public string name { get; set; }

        }
    }
}
