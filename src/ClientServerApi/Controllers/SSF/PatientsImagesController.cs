/*
 * Fetches a patient image from the remote claim API by relative path and returns it as Base64
 * inside a JSON object. SSFGet passes the path to Get23 with SSF settings. Get23 resolves the path
 * against the configured base and prefix, lets IsWithinBase reject targets outside that prefix,
 * and downloads the bytes only when the check passes. A rejected path or a non-success status ends
 * as an empty image string, not an error. Base64ToImage and eBookResult are separate helpers for
 * decoding an image and sending a stream as a file.
 */
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Hosting;

namespace ClientServerApi.Controllers.SSF
{
    public class PatientsImagesController : ApiController
    {
        /// <summary>
        /// image_url is bound from the query string. The reply is 200 with an image property, and
        /// an empty value means the path was rejected or the fetch failed.
        /// </summary>
        [HttpGet]
        [Route("api/PatientsImages")]
        public IHttpActionResult SSFGet(string image_url)
        {
            string imagebase64 = Get23(image_url, "SSF");

            imagedata_dt img_dt = new imagedata_dt();
            img_dt.image = imagebase64;
            return Ok(img_dt);
        }

        /// <summary>
        /// Decodes the Base64 text into bytes and loads an image from a memory stream over them;
        /// malformed Base64 throws FormatException.
        /// </summary>
        public System.Drawing.Image Base64ToImage(string base64String)
         {
             byte[] imageBytes = Convert.FromBase64String(base64String);
             MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
             ms.Write(imageBytes, 0, imageBytes.Length);
             System.Drawing.Image image = System.Drawing.Image.FromStream(ms, true);
             return image;
         }


        /// <summary>
        /// Exactly "HIB" selects the hib_* settings and any other value selects ssf_*. Returns the
        /// fetched bytes as Base64, or an empty string.
        /// </summary>
        public static string Get23(string image_url, string claim_system)
        {
            string API_BASE_URL = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            string API_BASE_URL_ = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;
            string REQUEST_HEADER_KEY = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            string REQUEST_HEADER_KEY_VALUE = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            string username = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            string password = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;

            using (var httpClient = new HttpClient())
            {
                CertificateValidation.Register();
                SecurityProtocolType currentProtocol = ServicePointManager.SecurityProtocol;

                httpClient.BaseAddress = new Uri(API_BASE_URL);

                var byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Add(REQUEST_HEADER_KEY, REQUEST_HEADER_KEY_VALUE);

                // The image path is appended after the prefix with a slash. The bare prefix and
                // the full path are then both resolved against BaseAddress, so the two can be
                // compared in the same absolute form.
                string requestUri = API_BASE_URL_ + "/" + image_url;

                Uri baseUri = new Uri(httpClient.BaseAddress, API_BASE_URL_);
                Uri targetUri = new Uri(httpClient.BaseAddress, requestUri);
                // The check runs before any request is sent, so a path that falls outside the
                // prefix is never requested.
                if (!IsWithinBase(baseUri, targetUri))
                {
                    return "";
                }

                var message = httpClient.GetAsync(targetUri);

                string result;
                // Only the status decides; the content type is not checked, so any successful body
                // is returned Base64-encoded.
                if (message.Result.IsSuccessStatusCode == true)
                {
                    byte[] imageBytes = message.Result.Content.ReadAsByteArrayAsync().Result;

                    MemoryStream ms = new MemoryStream(imageBytes);
                    string str_out = Convert.ToBase64String(imageBytes);

                    result = str_out;
                }
                else
                {
                    result = "";
                }

                return result;
            }
        }

        /// <summary>
        /// Accepts the target only if its scheme, host and port match the base (ignoring case) and
        /// its path sits under the base path. Example: base path /a/b becomes /a/b/, so /a/b/x.png
        /// passes, while /a/bc/x.png fails because the trailing slash is part of the prefix.
        /// </summary>
        private static bool IsWithinBase(Uri baseUri, Uri targetUri)
        {
            if (Uri.Compare(baseUri, targetUri, UriComponents.SchemeAndServer, UriFormat.UriEscaped, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            string basePath = Uri.UnescapeDataString(baseUri.AbsolutePath);
            if (!basePath.EndsWith("/"))
            {
                basePath += "/";
            }

            // Paths are compared unescaped. Backslashes become slashes before splitting, so a dot
            // segment written with either separator is caught, and any '.' or '..' segment rejects
            // the target.
            string targetPath = Uri.UnescapeDataString(targetUri.AbsolutePath).Replace('\\', '/');
            foreach (string segment in targetPath.Split('/'))
            {
                if (segment == ".." || segment == ".")
                {
                    return false;
                }
            }

            return targetPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Wraps the Base64 string so it serializes as the image property of a JSON object.
        /// </summary>
        private class imagedata_dt
        {
            public string image { get; set; }
        }

        /// <summary>
        /// Sends a caller-supplied stream as a downloadable file under the given name, always with
        /// a generic binary content type.
        /// </summary>
        public class eBookResult : IHttpActionResult
        {
            MemoryStream bookStuff;
            string PdfFileName;
            HttpRequestMessage httpRequestMessage;
            HttpResponseMessage httpResponseMessage;
            public eBookResult(MemoryStream data, System.Net.Http.HttpRequestMessage request, string filename)
            {
                bookStuff = data;
                httpRequestMessage = request;
                PdfFileName = filename;
            }

            /// <summary>
            /// StreamContent reads from the stream's current position, so the caller must rewind
            /// the MemoryStream first. The response is built synchronously and returned as a
            /// completed task.
            /// </summary>
            public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
            {
                httpResponseMessage = httpRequestMessage.CreateResponse(HttpStatusCode.OK);
                httpResponseMessage.Content = new StreamContent(bookStuff);
                httpResponseMessage.Content.Headers.ContentDisposition =
                    new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = PdfFileName;
                httpResponseMessage.Content.Headers.ContentType =
                    new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");

                return Task.FromResult(httpResponseMessage); ;
            }
        }
    }
}
