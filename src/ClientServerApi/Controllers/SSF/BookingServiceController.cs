/*
 * Receives booking requests for client invoices, sends each one as JSON to an external
 * BookingService endpoint, and records the outcome against the invoice through stored procedures.
 * Both actions pick the HIB or the SSF set of URLs, credentials and extra header from the
 * configured claim system, then build an HttpClient with Basic authentication. The booked amount
 * comes either from the caller or from a total procedure chosen by sales type. BookingPharmacy
 * also adds item lines and PDF attachments, which PdfToBase64 encodes. Each request body is first
 * written under the Files folder through FilesPath, and a failed post writes the response beside
 * it and stores the response text and reason phrase as error info. Unless an exception escapes,
 * both actions return 200 OK whatever the outcome.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.IO;
using Newtonsoft.Json;
using ClientServerApi.Models;
namespace ClientServerApi.Controllers.SSF
{
    /// <summary>
    /// The controller holds no fields; each action builds and disposes its own HttpClient inside a
    /// using block.
    /// </summary>
    public class BookingServiceController : ApiController
    {
        [HttpPost]
        [Route("api/BookingService")]
        public IHttpActionResult Post(BookingServiceDetail_dt model)
        {

            // claim_system decides which configuration set each lookup below reads; any value
            // other than exactly "HIB", including null, selects the ssf_ settings.
            var client_system = belmedor.api.Belmedor.ConfigSettings.Current.claim_system;
            var BaseURL = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            // The POST below sends to BaseURLtoken plus "BookingService". If that string is a
            // relative URI, it resolves against BaseAddress; if it is absolute, BaseAddress has no
            // effect on the call.
            var BaseURLtoken = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;

            var Request_Header_key = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            var Request_Header_value = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            var client_username = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            var client_password = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;
            var Practitioner = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_Practitioner : belmedor.api.Belmedor.ConfigSettings.Current.ssf_Practitioner;
            var HealthcareService = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_HealthcareService : belmedor.api.Belmedor.ConfigSettings.Current.ssf_HealthcareService;
            var PractitionerRole = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_PractitionerRole : belmedor.api.Belmedor.ConfigSettings.Current.ssf_PractitionerRole;

            using (var client = new HttpClient())
            {
                var refreshkey = Request_Header_key;
                var refreshvalue = Request_Header_value;
                var username = client_username;
                var password = client_password;
                var securityProtocol = ServicePointManager.SecurityProtocol;
                // new Uri throws for a null or relative BaseURL, so a bad setting ends the action
                // before any amount lookup, file write or booking.
                client.BaseAddress = new Uri(BaseURL);
                // Basic credentials are username:password, encoded as ASCII and then base64. For
                // example, "a:b" becomes "YTpi". Characters outside ASCII turn into '?' before
                // encoding.
                var byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                // Add validates the header name and throws for an invalid one. A valid pair is
                // sent on every request made with this client.
                client.DefaultRequestHeaders.Add(refreshkey, refreshvalue);
                // Only the six booking fields go into the body. The model's inv_no and salestype
                // stay local and drive the database updates after the post.
                BookingService_dt bs = new BookingService_dt();
                string sql = "";
                // These are separate ifs, but the values are exclusive, so at most one sets sql.
                // OD, SL and SSL each map to their own total procedure, and any other type leaves
                // sql empty.
                if (model.salestype == "OD")
                {
                    sql = "sp_opdrecTotal";
                }
                if (model.salestype == "SL")
                {
                    sql = "sp_SalrecTotal";
                }
                if (model.salestype == "SSL")
                {
                    sql = "sp_SalrecSugicalTotal";
                }

                // For "AD", and for any type with no total procedure above, the caller supplies the
                // amount. Every other type takes the invoice total from a stored procedure chosen above.
                if (model.salestype == "AD" || sql == "")
                {
                    bs.bookedAmount = model.bookedAmount;
                }
                else
                {
                    // The total procedure is queried with client_invoice_no, and the first row's
                    // amount replaces the caller's value in the body. If no row comes back,
                    // FirstOrDefault returns null and reading amount throws before anything is
                    // written or sent.
                    var amt = DapperHelper.QueryStoredProcedure<amount_Dt>(sql, new
                    {
                        @invoice_no = model.client_invoice_no
                    }).FirstOrDefault().amount;
                    bs.bookedAmount = amt;
                }
                bs.Patient = model.patientid;
                bs.scheme = model.scheme;
                bs.subProduct = model.subProduct;
                bs.client_invoice_no = model.client_invoice_no;
                bs.client_claim_id = model.client_claim_id;

                string jsonString;
                // Json.NET uses the property names as declared, so the body keys are bookedAmount,
                // Patient, scheme, subProduct, client_invoice_no and client_claim_id.
                jsonString = JsonConvert.SerializeObject(bs);
                var content = new StringContent(jsonString, Encoding.UTF8, "application/json");

                //Write A Request To File
                try
                {
                    // The file name joins claim id and invoice number, and File.CreateText
                    // overwrites, so a second booking of the same pair replaces the earlier file.
                    // The empty catch swallows both IO failures and a FilesPath rejection, so
                    // saving the file never blocks the booking.
                    string request_filePath = FilesPath(model.client_claim_id + "_" + model.client_invoice_no + "_book_ssf.json");
                    using (StreamWriter sw = File.CreateText(request_filePath))
                    {
                        sw.WriteLine(jsonString);
                    };
                }
                catch (Exception)
                {
                }
                // The send depends on the caller's bookedAmount, not on the amount placed in the
                // body. With 0, nothing is posted and no invoice row changes, yet OK is still
                // returned.
                if (model.bookedAmount != 0)
                {
                    // .Result blocks until the response arrives. A transport failure throws here,
                    // outside the try below, so no error row is written for it and the action ends
                    // with an exception.
                    var result = client.PostAsync(BaseURLtoken + "BookingService", content).Result;
                    // The body is read before the status check so that the catch still has the
                    // service's response text to save and store.
                    var responseResult = result.Content.ReadAsStringAsync().Result;
                    try
                    {
                        // Any status outside 2xx throws HttpRequestException and moves control to
                        // the catch, which records the error.
                        result.EnsureSuccessStatusCode();
                        var responseJsonString = result.Content.ReadAsStringAsync().Result;
                        // Marks the invoice booked according to sales type. OD, SL and SR each
                        // have their own procedure, and every other type, including SSL and AD,
                        // uses the surgical one. An exception thrown by these updates is also
                        // caught below.
                        if (model.salestype == "OD")
                        {
                            DapperHelper.ExecuteStoredProcedure(
                              "sp_opdbillBookedUpdate", new { inv_no = model.inv_no });
                        }
                        else if (model.salestype == "SL")
                        {
                            DapperHelper.ExecuteStoredProcedure(
                             "sp_salesBookedUpdate", new { inv_no = model.inv_no });

                        }
                        else if (model.salestype == "SR")
                        {
                            DapperHelper.ExecuteStoredProcedure(
                             "sp_CrNoteBookedUpdate", new { inv_no = model.inv_no });

                        }
                        else
                        {
                            DapperHelper.ExecuteStoredProcedure(
                            "sp_salesSurgicalBookedUpdate", new { inv_no = model.inv_no });

                        }

                    }
                    catch (Exception)
                    {
                        //Write A Response To File
                        try
                        {
                            // The error file shares the request file's claim and invoice prefix
                            // and is overwritten on each failure for that pair.
                            string response_filePath = FilesPath(model.client_claim_id + "_" + model.client_invoice_no + "_book_Err_ssf.json");
                            using (StreamWriter sw = File.CreateText(response_filePath))
                            {
                                sw.WriteLine(responseResult);
                            };
                        }
                        catch (Exception)
                        {
                        }
                        // The whole response body is stored as refno and the HTTP reason phrase as
                        // msg. OD uses the OPD bill error procedure, and every other type uses the
                        // sales one.
                        var refNo = responseResult;
                        var message = result.ReasonPhrase;
                        if (model.salestype == "OD")
                        {
                            DapperHelper.ExecuteStoredProcedure(
                               "sp_OPDBIllInfoErrorUpdate", new { inv_no = model.inv_no, refno = refNo, msg = message });
                        }
                        else
                        {
                            DapperHelper.ExecuteStoredProcedure(
                                "sp_SalesInfoErrorUpdate", new { inv_no = model.inv_no, refno = refNo, msg = message });
                        }
                    }
                }
            }
            // The same OK is returned for a booking that succeeds, one the service rejects and one
            // skipped for a zero amount, so callers read the result from the invoice rows.
            System.Web.Http.IHttpActionResult PharmacyBookingService_ = Ok();
            return PharmacyBookingService_;
        }

        /// <summary>
        /// Follows the same configuration, amount, logging, send and update steps as Post, but the
        /// body also carries item lines and PDF attachments listed for the claim.
        /// </summary>
        [HttpPost]
        [Route("api/BookingPharmacy")]
        public IHttpActionResult BookingPharmacy(BookingServiceDetail_dt model)
        {

            #region url links

            var client_system = belmedor.api.Belmedor.ConfigSettings.Current.claim_system;
            var BaseURL = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            var BaseURLtoken = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;

            var Request_Header_key = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            var Request_Header_value = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            var client_username = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            var client_password = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;
            var Practitioner = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_Practitioner : belmedor.api.Belmedor.ConfigSettings.Current.ssf_Practitioner;
            var HealthcareService = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_HealthcareService : belmedor.api.Belmedor.ConfigSettings.Current.ssf_HealthcareService;
            var PractitionerRole = client_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_PractitionerRole : belmedor.api.Belmedor.ConfigSettings.Current.ssf_PractitionerRole;

            #endregion

            #region pharmacy booking service
            // These fixed filter values go to both list procedures below: current time for both
            // dates, branch 1 and an empty entered_by. Only claim_id comes from the request.
            DateTime fromDate = DateTime.Now;
            DateTime todate = DateTime.Now;
            int branch_id = 1;
            string entered_by = "";
            using (var client = new HttpClient())
            {
                var refreshkey = Request_Header_key;
                var refreshvalue = Request_Header_value;
                var username = client_username;
                var password = client_password;

                var securityProtocol = ServicePointManager.SecurityProtocol;
                client.BaseAddress = new Uri(BaseURL);
                var byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                client.DefaultRequestHeaders.Add(refreshkey, refreshvalue);
                BookingPharmacyService_dt bs = new BookingPharmacyService_dt();
                string sql = "";
                if (model.salestype == "OD")
                {
                    sql = "sp_opdrecTotal";
                }
                if (model.salestype == "SL")
                {
                    sql = "sp_SalrecTotal";
                }
                if (model.salestype == "SSL")
                {
                    sql = "sp_SalrecSugicalTotal";
                }
                if (model.salestype == "AD" || sql == "")
                {
                    bs.bookedAmount = model.bookedAmount;
                }
                else
                {
                    // For example, salestype "SSL" reads sp_SalrecSugicalTotal for
                    // client_invoice_no, and that total is booked instead of the caller's amount.
                    // An empty result throws here just as in Post.
                    var amt = DapperHelper.QueryStoredProcedure<amount_Dt>(sql, new
                    {
                        @invoice_no = model.client_invoice_no
                    }).FirstOrDefault().amount;
                    bs.bookedAmount = amt;
                }
                bs.Patient = model.patientid;
                bs.scheme = model.scheme;
                bs.subProduct = model.subProduct;
                bs.client_invoice_no = model.client_invoice_no;
                bs.client_claim_id = model.client_claim_id;
                string claim_id = model.client_claim_id;
                List<item> obj_item = new List<item>();
                // ToList reads every row first. Each row then becomes exactly one item, in the
                // order the procedure returns them.
                var dt4 = DapperHelper.QueryStoredProcedure<Salrecitem>("sp_SSF_SalesServiceListSSF", new
                {
                    @branch_id = branch_id,
                    @entered_by = entered_by,
                    @FromDate = fromDate,
                    @ToDate = todate,
                    @claim_id = claim_id,
                    @parameterClaimCode = "SSF",
                }).ToList();
                // Each row gets new category, quantity, productOrService and unitPrice objects, so
                // items share no nested instances. sequence is copied as given and not renumbered.
                foreach (var item1 in dt4)
                {
                    category category = new category();
                    quantity quantity = new quantity();
                    productOrService productOrService = new productOrService();
                    unitPrice unitPrice = new unitPrice();
                    List<extension> obj_extension = new List<extension>();
                    category.text = item1.category;
                    quantity.value = item1.quantity;
                    productOrService.text = item1.service;
                    unitPrice.value = item1.unitPrice;
                    // The currency is fixed for every line, whatever the row holds.
                    unitPrice.currency = "NRS";
                    // particular travels as a single extension entry with a fixed url, one per
                    // item.
                    obj_extension.Add(new extension
                    {
                        url = "http://hl7.org/fhir/StructureDefinition/contactpoint-comment",
                        valueString = item1.particular
                    });
                    obj_item.Add(new item
                    {
                        sequence = item1.sequence,
                        category = category,
                        quantity = quantity,
                        productOrService = productOrService,
                        unitPrice = unitPrice,
                        extension = obj_extension,
                    });
                }
                bs.item = obj_item;

                // Uses the same date, entered_by and claim filters as the item query, but without
                // branch_id. Each row names one file to attach.
                var dt1 = DapperHelper.QueryStoredProcedure<ImageList_dt>("sp_SSFBillImagePathList", new
                {
                    @entered_by = entered_by,
                    @FromDate = fromDate,
                    @ToDate = todate,
                    @claim_id = claim_id,
                }).ToList();

                List<supportingInfo1> obj_supportingInfo = new List<supportingInfo1>();
                foreach (var dtr1 in dt1)
                {

                    // Each attachment gets a fresh one-entry coding list with code "attachment"
                    // and display "Attachment".
                    List<scoding> obj_scoding = new List<scoding>();
                    obj_scoding.Add(new scoding
                    {
                        code = "attachment",
                        display = "Attachment"
                    });

                    scategory scategory = new scategory();
                    scategory.coding = obj_scoding;
                    scategory.text = "attachment";

                    valueAttachment valueAttachment = new valueAttachment();
                    // contentType is always PDF whatever the file holds, and hash is sent as an
                    // empty string.
                    valueAttachment.contentType = "application/pdf";
                    valueAttachment.creation = dtr1.ddate;
                    // The whole file is read into memory. A missing or unreadable path throws
                    // here, before the request file is written or anything is sent.
                    valueAttachment.data = PdfToBase64(dtr1.file_path);
                    valueAttachment.hash = "";
                    valueAttachment.title = dtr1.filenames;

                    obj_supportingInfo.Add(new supportingInfo1
                    {
                        category = scategory,
                        valueAttachment = valueAttachment,
                    });
                }
                // When the query finds no files, the list is empty and Json.NET writes an empty
                // array, not null.
                bs.supportingInfo = obj_supportingInfo;

                string jsonString;
                jsonString = JsonConvert.SerializeObject(bs);
                var content = new StringContent(jsonString, Encoding.UTF8, "application/json");

                try
                {
                    // This is the same file name Post uses, so booking the same claim and invoice
                    // through either action overwrites the other's saved request.
                    string request_filePath = FilesPath(model.client_claim_id + "_" + model.client_invoice_no + "_book_ssf.json");
                    using (StreamWriter sw = File.CreateText(request_filePath))
                    {
                        sw.WriteLine(jsonString);
                    };
                }
                catch (Exception)
                {
                }
                // As in Post, the caller's bookedAmount decides whether anything is sent, even
                // when the body carries a looked-up total.
                if (model.bookedAmount != 0)
                {
                    // Posts to the same BookingService path as Post; only the body differs,
                    // carrying item and supportingInfo.
                    var result = client.PostAsync(BaseURLtoken + "BookingService", content).Result;
                    var responseResult = result.Content.ReadAsStringAsync().Result;
                    try
                    {
                        result.EnsureSuccessStatusCode();
                        var responseJsonString = result.Content.ReadAsStringAsync().Result;
                        // The booked-update mapping matches Post: OD, SL and SR each have their
                        // own procedure, and every other type uses the surgical one.
                        if (model.salestype == "OD")
                        {
                            DapperHelper.ExecuteStoredProcedure(
                              "sp_opdbillBookedUpdate", new { inv_no = model.inv_no });
                        }
                        else if (model.salestype == "SL")
                        {
                            DapperHelper.ExecuteStoredProcedure(
                             "sp_salesBookedUpdate", new { inv_no = model.inv_no });

                        }
                        else if (model.salestype == "SR")
                        {
                            DapperHelper.ExecuteStoredProcedure(
                             "sp_CrNoteBookedUpdate", new { inv_no = model.inv_no });

                        }
                        else
                        {
                            DapperHelper.ExecuteStoredProcedure(
                            "sp_salesSurgicalBookedUpdate", new { inv_no = model.inv_no });

                        }

                    }
                    catch (Exception)
                    {
                        //Write A Response To File
                        try
                        {
                            string response_filePath = FilesPath(model.client_claim_id + "_" + model.client_invoice_no + "_book_Err_ssf.json");
                            using (StreamWriter sw = File.CreateText(response_filePath))
                            {
                                sw.WriteLine(responseResult);
                            };
                        }
                        catch (Exception)
                        {
                        }
                        // The raw response text becomes refno and the reason phrase becomes msg,
                        // split by OD versus every other type as in Post.
                        var refNo1 = responseResult;
                        var message = result.ReasonPhrase;
                        if (model.salestype == "OD")
                        {
                            DapperHelper.ExecuteStoredProcedure(
                               "sp_OPDBIllInfoErrorUpdate", new { inv_no = model.inv_no, refno = refNo1, msg = message });
                        }
                        else
                        {
                            DapperHelper.ExecuteStoredProcedure(
                                "sp_SalesInfoErrorUpdate", new { inv_no = model.inv_no, refno = refNo1, msg = message });
                        }
                    }
                }
            }
            #endregion
            // Returned on every path that does not throw, so the database rows are the only record
            // of success or failure.
            System.Web.Http.IHttpActionResult PharmacyBookingService_ = Ok();
            return PharmacyBookingService_;
        }
        /// <summary>
        /// Returns standard base64 with no line breaks, about 4/3 the file size. For example, a
        /// 3,000-byte file gives 4,000 characters. File.ReadAllBytes throws for a missing path.
        /// </summary>
        public static string PdfToBase64(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            var encodedFile = Convert.ToBase64String(bytes);
            return encodedFile;
        }

        /// <summary>
        /// Resolves fileName under the site's ~/Files/ folder and rejects any result outside it. A
        /// separator is appended first so the prefix check matches whole folder names; without it,
        /// a base ending in Files would also accept a sibling such as FilesOther. GetFullPath
        /// collapses "..", so a name like "..\a.json" resolves outside and throws
        /// UnauthorizedAccessException. HttpContext.Current must be non-null, which holds while a
        /// request is being handled.
        /// </summary>
        private static string FilesPath(string fileName)
        {
            string baseDir = Path.GetFullPath(HttpContext.Current.Server.MapPath("~/Files/"));
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            // A rooted fileName replaces baseDir in Path.Combine, and the prefix check then
            // rejects it unless it already points inside the folder.
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("File path is outside the files folder.");
            }
            return fullPath;
        }

        /// <summary>
        /// Body of the plain booking post. Json.NET writes each property under its declared name.
        /// </summary>
        public class BookingService_dt
        {
            public decimal bookedAmount { get; set; }
            public string Patient { get; set; }
            public string scheme { get; set; }
            public string subProduct { get; set; }
            public string client_claim_id { get; set; }
            public string client_invoice_no { get; set; }
        }

        /// <summary>
        /// Request model for both actions. salestype picks the amount source and the update
        /// procedures, and bookedAmount both gates the send and is the booked amount for AD, SR and
        /// unknown types.
        /// </summary>
        public class BookingServiceDetail_dt
        {
            public string patientid { get; set; }
            public decimal bookedAmount { get; set; }
            public string scheme { get; set; }
            public string subProduct { get; set; }
            public string inv_no { get; set; }
            public string salestype { get; set; }
            public string client_claim_id { get; set; }
            public string client_invoice_no { get; set; }
        }

        /// <summary>
        /// Same six fields as BookingService_dt, plus the item lines and attachments that
        /// BookingPharmacy fills.
        /// </summary>
        public class BookingPharmacyService_dt
        {
            public decimal bookedAmount { get; set; }
            public string Patient { get; set; }
            public string scheme { get; set; }
            public string subProduct { get; set; }
            public string client_claim_id { get; set; }
            public string client_invoice_no { get; set; }
            public List<item> item { get; set; }
            public List<supportingInfo1> supportingInfo { get; set; }
        }
        /// <summary>
        /// One billed line, built from a Salrecitem row. Its property names are the JSON keys sent.
        /// </summary>
        public class item
        {
            public category category { get; set; }
            public productOrService productOrService { get; set; }
            public quantity quantity { get; set; }
            public int sequence { get; set; }
            public unitPrice unitPrice { get; set; }
            public List<extension> extension { get; set; }
        }

        /// <summary>
        /// One attachment entry: a category with a single attachment coding, and the encoded file.
        /// </summary>
        public class supportingInfo1
        {
            public scategory category { get; set; }
            public valueAttachment valueAttachment { get; set; }
        }

        public class scategory
        {
            public List<scoding> coding { get; set; }
            public string text { get; set; }
        }
        public class scoding
        {
            public string code { get; set; }
            public string display { get; set; }
        }

        /// <summary>
        /// creation is copied from the image row's date. data holds the whole file as base64, so it
        /// dominates the body size.
        /// </summary>
        public class valueAttachment
        {
            public string contentType { get; set; }
            public DateTime creation { get; set; }
            public string data { get; set; }
            public string hash { get; set; }
            public string title { get; set; }
        }

        /// <summary>
        /// Row shape read from sp_SSF_SalesServiceListSSF. Dapper matches result columns to these
        /// properties by name.
        /// </summary>
        public class Salrecitem
        {
            public string category { get; set; }
            public int quantity { get; set; }
            public int sequence { get; set; }
            public string service { get; set; }
            public double unitPrice { get; set; }
            public string particular { get; set; }
        }

        /// <summary>
        /// Single-value row from the total procedures. Only the first row's amount is used.
        /// </summary>
        public class amount_Dt
        {
            public decimal amount { get; set; }
        }
    }
}
