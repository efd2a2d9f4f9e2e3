/*
 * Serves stored files as Web API downloads. GetbookFor serves a file only if it appears in the
 * uploads list that a stored procedure returns for the caller's userid, sn and file_type. It then
 * builds the path under the online_path folder and returns 404 if that path resolves outside the
 * folder. The file is read fully into memory and handed to eBookResult. GetBookForHRM maps a
 * format string to one of four fixed paths and returns that file as an attachment.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System;
using static ClientServerApi.Controllers.SSF.PatientsImagesController;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OnlineUploadFileDownloadController : ApiController
    {

        /// <summary>
        /// Read from app settings once, when the class is first used, and shared by every request
        /// and both actions.
        /// </summary>
        static string online_path = System.Configuration.ConfigurationManager.AppSettings["online_path"];
        private string bookPath_Pdf = online_path + @"\incomming.pdf";
        private string bookPath_xls = @"C:\Users\Peltarel\Desktop\sample.xls";
        private string bookPath_doc = @"C:\Users\Peltarel\Desktop\sample.doc";
        private string bookPath_zip = @"C:\Users\Peltarel\Desktop\sample.zip";

        [Authorize]
        [HttpGet]
        [Route("api/OnlineUploadFileDownload")]
        public IHttpActionResult GetbookFor(int userid, int sn, string filenames, string extension, string file_type)
        {
            try
            {
                // only a file that the uploads list of this user, sn and file type holds
                var files = DapperHelper.QueryStoredProcedure<OnlineAppointmentRequestFileDto>("sp_PatientfileUploadSelect", new { userid, sn, file_type });
                // This is an exact, case-sensitive name match, so an empty list or no match gives
                // 404 before any path is built.
                if (!files.Any(f => f.filenames == filenames))
                {
                    return NotFound();
                }
                // For example, sn 42, file_type "lab" and filenames "a.pdf" give
                // online_path\lab\42\a.pdf.
                var path = online_path + @"\" + file_type + @"\" + sn + @"\" + filenames;
                // The trailing separator makes the prefix check stop at a folder boundary, so a
                // sibling folder whose name merely starts the same does not pass.
                var basePath = Path.GetFullPath(online_path + @"\");
                var FullPath = Path.GetFullPath(path);
                // GetFullPath collapses ".." segments, so any file_type or filenames value that
                // climbs out of online_path ends here with 404.
                if (!FullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                {
                    return NotFound();
                }
                var name = Path.GetFileName(FullPath);

                // A missing or unreadable file throws here and falls to the catch below.
                byte[] bytes = File.ReadAllBytes(FullPath);
                var MemStream = new MemoryStream(bytes);
                return new eBookResult(MemStream, Request, name);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Any failure, including the stored procedure call, returns 500 with the exception
                // message in the body.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, result = message }));
            }
        }
        // Ebook/GetBookForHRM/{format} is served by Ebook1Controller's action of the same name and
        // text: two attribute routes for one path make Web API refuse the path.
        [HttpGet]
        public HttpResponseMessage GetBookForHRM(string format)
        {

            // The match ignores case: "pdf", "xls" and "doc" pick their paths, and any other value
            // picks the zip path.
            var _patchnam = format.ToLower() == "pdf" ? bookPath_Pdf : format.ToLower() == "xls" ? bookPath_xls : format.ToLower() == "doc" ? bookPath_doc : bookPath_zip;
            var _name = "sample." + format.ToLower();

            // There is no try/catch here, so a failed read propagates out of the action.
            byte[] bytes = File.ReadAllBytes(_patchnam);
            var MemStream = new MemoryStream(bytes);

            var result = Request.CreateResponse(HttpStatusCode.OK);
            result.Content = new StreamContent(MemStream);
            // The attachment disposition together with octet-stream asks the client to save the
            // file rather than display it.
            result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
            result.Content.Headers.ContentDisposition.FileName = _name;
            result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

            return result;
        }
    }
}
