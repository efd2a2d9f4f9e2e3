/*
 * Serves files from disk as downloads. GetbookFor reads a PDF named after the request from the
 * folder in the labreport_path setting and wraps it in eBookResult under the name
 * Prescription.pdf. GetBookForHRM picks one of four fixed file paths by format and returns it as
 * an octet-stream attachment. Both load the whole file into memory first, and File.ReadAllBytes
 * throws when the file is missing.
 */
using System;
using static ClientServerApi.Controllers.SSF.PatientsImagesController;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers
{
    public class Ebook1Controller : ApiController
    {
        private static string prescription_path =ConfigurationManager.AppSettings["labreport_path"];
        [HttpGet]
		[Route("Ebook1/GetBookFor/{inv_no}")]
        public IHttpActionResult GetbookFor(string  inv_no)
        {
            // Path.GetFileName drops any directory part of inv_no, and no separator is added here,
            // so the configured folder must end with one.
            var bookPath_Pdf = prescription_path + Path.GetFileName(inv_no) + ".pdf";


            var filePath = bookPath_Pdf;
            string name = "Prescription.pdf";

            //for reading filebytes
            byte[] buffer = System.IO.File.ReadAllBytes(filePath);

            //filestream
            MemoryStream ms = new MemoryStream(buffer);

            //container for bytes
            return new eBookResult(ms, base.Request, name);

        }


        [HttpGet]
        [Route("Ebook/GetBookForHRM/{format}")]
        public HttpResponseMessage GetBookForHRM(string format)
        {
            // ToLower makes the match case-insensitive; any format other than pdf, xls or doc,
            // including zip, falls through to the zip path.
            var bookPath = (format.ToLower() == "pdf") ? bookPath_Pdf :
                            (format.ToLower() == "xls") ? bookPath_xls :
                            (format.ToLower() == "doc") ? bookPath_doc : bookPath_zip;

            // The download name uses the lower-cased format, so a request for "PDF" is offered as
            // "sample.pdf".
            var bookName = "sample." + format.ToLower() ;
              
            byte[] buffer = System.IO.File.ReadAllBytes(bookPath);

            //filestream
            var stream = new MemoryStream(buffer);
            var result = Request.CreateResponse(HttpStatusCode.OK);
            result.Content = new StreamContent(stream);
            result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
            result.Content.Headers.ContentDisposition.FileName = bookName;
            result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            return result;
        }

        /// <summary>
        /// This instance initializer reads the static prescription_path, which is already set
        /// before any instance exists, and adds a backslash itself.
        /// </summary>
        private string bookPath_Pdf = prescription_path + "\\incomming.pdf";
        private string bookPath_xls = "C:\\Users\\demo\\Desktop\\sample.xls";
        private string bookPath_doc = "C:\\Users\\demo\\Desktop\\sample.doc";
        private string bookPath_zip = "C:\\Users\\demo\\Desktop\\sample.zip";

    }
}
