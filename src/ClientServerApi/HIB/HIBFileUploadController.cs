/*
 * Sends a claim's bill documents to an HIB claim-document web service and records each successful
 * upload in the database. Post hands a request to Get4, which runs a fixed sequence on one
 * HttpClient. It logs in at user/check.php to obtain an access code, then creates the claim at
 * claim/create.php to obtain a claim id. Next it lists files through sp_SSFBillImagePathList and
 * posts each one Base64-encoded to claim/upload.php, so login and creation must succeed before any
 * upload. ClaimDocumentPost and Get2 are single-file variants that upload only the first listed
 * file. A failure in Get4 is written to a per-claim text file and rethrown.
 */
using Dapper;
using belmedor.api.Belmedor;
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace ClientServerApi.HIB
{
    public class HIBFileUploadController : ApiController
    {
        /// <summary>
        /// Process-wide value that ClaimDocumentPost sends as its access code; Get4 and Get2
        /// instead use the code returned by the login call.
        /// </summary>
        public static string access_code = "";
        /// <summary>
        /// Read once, when the type is first used. Endpoint paths are appended directly, so the
        /// setting must end with a separator, e.g. base "…/" + "claim/upload.php".
        /// </summary>
        private static string claimdoc_url = System.Configuration.ConfigurationManager.AppSettings["hib_claimdoc_url"];
        /// <summary>
        /// Runs the whole upload synchronously before answering Ok; an exception rethrown by Get4
        /// escapes this action uncaught.
        /// </summary>
        [HttpPost]
        public IHttpActionResult Post(Claim2Response_dt2 model)
        {
            Get4(model.patientid, model.inv_no, model.claim_code, model.userid, model.init, model.final, model.pres);
            return Ok();
        }
        /// <summary>
        /// Lists files for the patient between init and final and uploads only the first row. An
        /// empty list makes FirstOrDefault return null, so reading filenames throws. A non-2xx
        /// upload status throws through EnsureSuccessStatusCode; otherwise the raw reply text is
        /// returned.
        /// </summary>
        public static async Task<string> ClaimDocumentPost(String claimid, String patientid,DateTime init,DateTime final)
        {
            List<ClientServerApi.Models.ImageList_dt> imagelist = DapperHelper.QueryStoredProcedure<ClientServerApi.Models.ImageList_dt>("sp_SSFBillImagePathList", new { patientid = patientid, init = init, final = final }).ToList();
            var claimdata = new clamdata_dt();
            claimdata.access_code = access_code;
            claimdata.name = imagelist.FirstOrDefault().filenames;
            claimdata.file = ClientServerApi.Controllers.SSF.BookingServiceController.PdfToBase64(imagelist.FirstOrDefault().file_path);
            claimdata.claim_id = claimid;
            string output = JsonConvert.SerializeObject(claimdata);
            StringContent httpContent = new StringContent(output, Encoding.UTF8, "application/json");
            string resultContentString = "";
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage result = await client.PostAsync(claimdoc_url + "claim/upload.php", httpContent);
                result.EnsureSuccessStatusCode();
                resultContentString = await result.Content.ReadAsStringAsync();
            }
            return resultContentString;
        }
        /// <summary>
        /// Logs in with fixed credentials, creates a claim with a fixed claim code and uploads the
        /// first file listed by a parameterless call to sp_SSFBillImagePathList. The three replies
        /// are parsed, but none of them changes the returned value.
        /// </summary>
        public static async Task<string> Get2()
        {
            var u = new test();
            u.username = "claim.user";
            u.password = "<password>";
            string output = JsonConvert.SerializeObject(u);
            StringContent httpContent = new StringContent(output, Encoding.UTF8, "application/json");
            string resultContentString = "";
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage result = client.PostAsync(claimdoc_url + "user/check.php", httpContent).Result;
                var message = result.Content.ReadAsStringAsync().Result;
                var model = JsonConvert.DeserializeObject<ResultData>(message);
                List<ClientServerApi.Models.ImageList_dt> imagelist = DapperHelper.QueryStoredProcedure<ClientServerApi.Models.ImageList_dt>("sp_SSFBillImagePathList", null).ToList();
                var cc = new create_claim();
                cc.claim_code = "102909819";
                cc.access_code = model.data.access_code;
                string output2 = JsonConvert.SerializeObject(cc);
                StringContent httpContent2 = new StringContent(output2, Encoding.UTF8, "application/json");
                HttpResponseMessage result2 = client.PostAsync(claimdoc_url + "claim/create.php", httpContent2).Result;
                var message2 = result2.Content.ReadAsStringAsync().Result;
                var model2 = JsonConvert.DeserializeObject<ResultData2>(message2);
                var files = new filesUpload();
                files.access_code = model.data.access_code;
                files.name = imagelist.FirstOrDefault().filenames;
                string file = GetBase64StringForImage(imagelist.FirstOrDefault().file_path);
                files.file = file;
                files.claim_id = model2.data.id;
                string output1 = JsonConvert.SerializeObject(files);
                StringContent httpContent1 = new StringContent(output1, Encoding.UTF8, "application/json");
                HttpResponseMessage result1 = client.PostAsync(claimdoc_url + "claim/upload.php", httpContent1).Result;
                var message1 = result1.Content.ReadAsStringAsync().Result;
                var model1 = JsonConvert.DeserializeObject<ResultData1>(message1);
            }
            return resultContentString;
        }
        public class test
        {
            public string username { get; set; }
            public string password { get; set; }
        }
        /// <summary>
        /// Login reply; data.access_code is copied into every later create and upload body.
        /// </summary>
        public class ResultData
        {
            public string status { get; set; }
            public data1 data { get; set; }
        }
        public class ResultData1
        {
            public string status { get; set; }
            public data2 data { get; set; }
        }
        /// <summary>
        /// Claim-creation reply; data.id is the claim id that every upload must carry.
        /// </summary>
        public class ResultData2
        {
            public string status { get; set; }
            public data2 data { get; set; }
        }
        public class data2
        {
            public string id { get; set; }
        }
        public class data1
        {
            public string access_code { get; set; }
        }
        /// <summary>
        /// Body of one upload call: one file per request, with its content as a Base64 string.
        /// </summary>
        public class filesUpload
        {
            public string claim_id { get; set; }
            public string name { get; set; }
            public string access_code { get; set; }
            public string file { get; set; }
        }
        public class filesUploads
        {
            public string claim_id { get; set; }
            public string name { get; set; }
            public string access_code { get; set; }
            public List<filepath> file { get; set; }
        }
        public class filepath
        {
            public string file { get; set; }
        }
        /// <summary>
        /// Request body accepted by Post. init and final bound the file query, and pres set to 0
        /// excludes rows whose ty is "PS".
        /// </summary>
        public class Claim2Response_dt2
        {
            public string patientid { get; set; }
            public string inv_no { get; set; }
            public string claim_code { get; set; }
            public int userid { get; set; }
            public DateTime init { get; set; }
            public DateTime final { get; set; }
            public Int32 ipd { get; set; }
            public Int32 pres { get; set; }
        }
        public class clamdata_dt
        {
            public string claim_id { get; set; }
            public string name { get; set; }
            public string access_code { get; set; }
            public string file { get; set; }
        }
        public class create_claim
        {
            public string claim_code { get; set; }
            public string access_code { get; set; }
        }
       
        public void Get4(string patientid, string inv_no, string claim_code, int userid, DateTime init, DateTime final, int pres)
        {
            // Holds the body of the most recent upload reply so the error log can show how far the
            // loop got.
            var error = "";
            try
            {
                var username = ConfigSettings.Current.hib_claim_username;
                var passwords = ConfigSettings.Current.hib_claim_password;
                var u = new test();
                u.username = username;
                u.password = passwords;
                string output = JsonConvert.SerializeObject(u);
                StringContent httpContent = new StringContent(output, Encoding.UTF8, "application/json");
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage result = client.PostAsync(claimdoc_url + "user/check.php", httpContent).Result;
                    var message = result.Content.ReadAsStringAsync().Result;
                    var model = JsonConvert.DeserializeObject<ResultData>(message);
                    // Unlike ClaimDocumentPost, this query also passes claim_code to the
                    // procedure.
                    var imagelist = DapperHelper.QueryStoredProcedure<ClientServerApi.Models.ImageList_dt>("sp_SSFBillImagePathList", new { patientid = patientid, init = init, final = final, claim_code = claim_code }).ToList();
                    if (pres == 0)
                    {
                        imagelist = imagelist.Where(o => o.ty != "PS").ToList();
                    }
                    var cc = new create_claim();
                    cc.claim_code = claim_code;
                    // If the login reply has no data object, this dereference throws and the catch
                    // below logs and rethrows it.
                    cc.access_code = model.data.access_code;
                    string output2 = JsonConvert.SerializeObject(cc);
                    StringContent httpContent2 = new StringContent(output2, Encoding.UTF8, "application/json");
                    HttpResponseMessage result2 = client.PostAsync(claimdoc_url + "claim/create.php", httpContent2).Result;
                    var message2 = result2.Content.ReadAsStringAsync().Result;
                    var model2 = JsonConvert.DeserializeObject<ResultData2>(message2);
                    var files = new filesUploads();
                    files.access_code = model.data.access_code;
                    // An empty file list (for example, after the "PS" filter removes every row)
                    // makes FirstOrDefault return null and throws here, before any upload.
                    files.name = imagelist.FirstOrDefault().filenames;
                    var file = GetBase64StringForImage(imagelist.FirstOrDefault().file_path);
                    var file1 = GetBase64StringForImage(imagelist.FirstOrDefault().file_path);
                    List<filepath> l = new List<filepath>();
                    // Files are uploaded one at a time. Each file is read fully from disk just
                    // before its request, and a throw on any row stops the remaining ones.
                    foreach (var item in imagelist)
                    {
                        file1 = GetBase64StringForImage(item.file_path);
                        var files2 = new filesUpload();
                        files2.access_code = model.data.access_code;
                        files2.claim_id = model2.data.id;
                        files2.name = item.filenames;
                        files2.file = file1;
                        string output3 = JsonConvert.SerializeObject(files2);
                        StringContent httpContent3 = new StringContent(output3, Encoding.UTF8, "application/json");
                        HttpResponseMessage result3 = client.PostAsync(claimdoc_url + "claim/upload.php", httpContent3).Result;
                        var message3 = result3.Content.ReadAsStringAsync().Result;
                        var model3 = JsonConvert.DeserializeObject<ResultData1>(message3);
                        error = message3;
                        // Only a reply with status "success" marks the row. OD and SL rows are
                        // marked by inv_no, PS by claim_code and IM by both. Other ty values, or a
                        // failed status, update nothing and the loop moves on.
                        if (model3.status == "success")
                        {
                            if (item.ty == "OD")
                            {
                                DapperHelper.ExecuteStoredProcedure("sp_opdbillfileupload", new { inv_no = item.inv_no });
                            }
                            if (item.ty == "SL")
                            {
                                DapperHelper.ExecuteStoredProcedure("sp_salesfileupload", new { inv_no = item.inv_no });
                            }
                            if (item.ty == "PS")
                            {
                                DapperHelper.ExecuteStoredProcedure("sp_prescriptionfileupload", new { claim_code = claim_code });
                            }
                            if (item.ty == "IM")
                            {
                                DapperHelper.ExecuteStoredProcedure("sp_ClaimDocumentsfileupload", new { claim_code = claim_code, inv_no = item.inv_no });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String errorMessage = ex.Message;
                try
                {
                    // Failure to create the folder is ignored; the write below then fails and is
                    // also swallowed.
                    System.IO.Directory.CreateDirectory(System.Web.HttpContext.Current.Server.MapPath("~/Files/HIB/"));
                }
                catch { }
                try
                {
                    // Appending a trailing separator keeps the prefix check below from accepting a
                    // sibling folder such as "HIBX".
                    String baseDir = Path.GetFullPath(System.Web.HttpContext.Current.Server.MapPath("~/Files/HIB/"));
                    if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        baseDir += Path.DirectorySeparatorChar;
                    }
                    // The log is named after the claim, e.g. claim_code "102909819" gives
                    // "102909819_upload.txt" in the HIB folder.
                    String pth = Path.GetFullPath(baseDir + claim_code.ToString() + "_upload.txt");
                    // A claim_code containing "..\" that resolves outside the folder fails this
                    // check.
                    if (!pth.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        // Rethrows the exception currently being handled; the empty catch below
                        // swallows it, so the only effect is that no log file is written.
                        throw;
                    }
                    // CreateText overwrites any earlier log for the same claim code, keeping only
                    // the latest failure.
                    using (StreamWriter sw = File.CreateText(pth))
                    {
                        sw.WriteLine(errorMessage);
                        sw.WriteLine(error);
                    }
                }
                catch { }
                // Rethrows the original exception with its stack trace intact, whether or not the
                // log was written.
                throw;
            }
        }
        /// <summary>
        /// Reads the whole file into memory, so the Base64 text is about 4/3 the file size (3 bytes
        /// become 4 characters). A missing or unreadable path throws.
        /// </summary>
        public static string GetBase64StringForImage(string imgPath)
        {
            byte[] imageBytes = System.IO.File.ReadAllBytes(imgPath);
            string base64String = Convert.ToBase64String(imageBytes);
            return base64String;
        }
    }

}
