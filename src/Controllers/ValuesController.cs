/*
 * Returns image bytes chosen by the type query value. picturefromtext draws a fixed name in dark
 * blue on a cornsilk background through Imagefunctions, and hostedimagefile reads a fixed JPEG
 * from the Uploads folder. A missing type, or any other value, returns an explanatory message
 * instead, still with status 200.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Drawing;
using belmedor.api.Belmedor.Functions;
using System.IO;
using System.Web;

namespace belmedor.api.Belmedor.Controllers
{
    public class ValuesController : ApiController
    {
        // GET api/values?type=picturefromtext
        [HttpGet]
        public IHttpActionResult Get(string type)
        {
            // Checked first so the Equals calls below never run on null.
            if (type == null)
                return Ok("Hi there is no type value given. Please enter picturefromtext or hostedimagefile in type parameter in url");

            byte[] bytes;
            // string.Equals here is ordinal and case-sensitive, so PictureFromText falls through
            // to the final else.
            if (type.Equals("picturefromtext"))
            {
                Image img = Imagefunctions.DrawText("Jane Sample", new Font(
                                       FontFamily.GenericSansSerif,
                                       15
                                       ),
                                       Color.DarkBlue,
                                       Color.Cornsilk
                                       );
                bytes = Imagefunctions.ImageToByteArray(img);
            }
            else if (type.Equals("hostedimagefile"))
            {
                // MapPath resolves the app-relative path against the site root. A missing file
                // makes ReadAllBytes throw.
                bytes = File.ReadAllBytes(HttpContext.Current.Server.MapPath("~/Uploads/PROFILE/158.jpg"));
            }
            else
                return Ok("No action is defined for this type value");

            // Ok serializes the byte array, which the JSON formatter writes as a Base64 string
            // rather than raw image bytes.
            return Ok(bytes);
        }

    }
}
