/*
 * Serves a lab report PDF for download once sp_Online_LabReportSelect confirms the invoice number
 * and telephone pair. The file name is built from the labreport_path setting, the invoice number
 * and, when lab_report_telephone is "YES", the telephone. IsInsideReportFolder checks the result
 * before anything is read. The bytes are returned through eBookResult under the name
 * LabReport.pdf.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using System.Web.Http.Description;
using belmedor.api.Belmedor.Models.opd;
using System.Configuration;
using System.IO.Compression;
using static ClientServerApi.Controllers.SSF.PatientsImagesController;

namespace belmedor.api.Belmedor.Controllers.LabReport
{
    public class LabReportController : ApiController
    {
        /// <summary>
        /// Instance fields initialize after static ones, so online_path is already loaded from
        /// configuration when this concatenation runs.
        /// </summary>
        string bookPath_Pdf = online_path + @"\incomming.pdf"; //hardcoded the file path
        string bookPath_xls = @"C:\Users\devuser\Desktop\sample.xls"; //hardcoded the file path
        string bookPath_doc = @"C:\Users\devuser\Desktop\sample.doc"; //hardcoded the file path
        string bookPath_zip = @"C:\Users\devuser\Desktop\sample.zip"; //hardcoded the file path
        static string online_path = ConfigurationManager.AppSettings["labreport_path"];
        static string lab_report_telephone = ConfigurationManager.AppSettings["lab_report_telephone"];

        [HttpGet]
        [Route("LabReport/GetBookFor")]
        public IHttpActionResult GetbookFor(string inv_no, string telephone)
        {
            var query = DapperHelper.QueryStoredProcedure<OnlineLabReport>(@"sp_Online_LabReportSelect",
                                    new { @inv_no = inv_no, @telephone= telephone})
                                    .ToList();

            // An empty result, meaning the invoice and telephone pair did not match, returns null
            // instead of a file.
            if (query.Count() > 0)
                {
                string path="";
                //Read the File data into Byte Array.
                if (lab_report_telephone == "YES")
                {
                    path = online_path + inv_no + "_" + telephone + ".pdf";
                }else
                {
                    path = online_path + inv_no + ".pdf";
                }
                var filePath = path;
                // inv_no and telephone come from the query string, so a value such as "..\x" could
                // resolve outside the report folder; such a path returns null and no file is read.
                if (!IsInsideReportFolder(filePath))
                {
                    return null;
                }
                string filename = "LabReport.pdf";
                byte[] bytes = File.ReadAllBytes(filePath);

                MemoryStream stream = new MemoryStream(bytes);

                return new eBookResult(stream, Request, filename);
            }
            else
            {
                return null;
            }
        }

        private static bool IsInsideReportFolder(string filePath)
        {
            // Appending "_" before GetDirectoryName gives the folder itself when online_path ends
            // with a separator. For example, "D:\Reports\_" yields "D:\Reports", and the separator
            // is then added back. The prefix test uses the full path and ignores case.
            string baseDir = Path.GetDirectoryName(Path.GetFullPath(online_path + "_"))
                                 .TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
