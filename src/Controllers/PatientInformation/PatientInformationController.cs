/*
 * Takes a patient report from a pharmacy, stores it and emails a summary. Post inserts via
 * sp_PharmacyPatientInformationInsert and uses the returned sn to reload a detail row holding the
 * recipient and pharmacy fields. It then builds an HTML body from that row and sends it
 * synchronously before returning an empty 200. Get lists stored reports for callers in the admin
 * or user role.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Function;
using belmedor.api.Belmedor.Models.PatientInformation;
using belmedor.api.Belmedor.Functions;
namespace belmedor.api.Belmedor.Controllers.PatientInformation {
    public class PatientInformationController : ApiController {
        [HttpPost]
        public IHttpActionResult Post(PatientInformationdto model) {
            var result = DapperHelper.QueryStoredProcedure<PatientInformationdto>("sp_PharmacyPatientInformationInsert", model).FirstOrDefault();
            // There is no try block here: if either query returns no row, the member access on
            // null throws and the request fails with the framework's error response.
            var newresult = DapperHelper.QueryStoredProcedure<PatientInformationDetail>("sp_PharmacyPatientInformationById", new {
                @sn = result.sn
            }).FirstOrDefault();
            var sendEmail = new SendEmail();
            // The recipient and display name come from the detail row, not from the posted model.
            sendEmail.to = newresult.email;
            sendEmail.displayname = newresult.companyname;
            sendEmail.subject = newresult.firstname + ": COVID-19 Suspect Patient Info";
            // Patient fields are HTML-encoded because they are placed into an HTML body. Line
            // breaks come from the br tags, while the newline characters are only whitespace to an
            // HTML renderer.
            sendEmail.body = "<b>COVID-19 Suspect Patient Info</b><br /><b>Patient Detail:</b><br /> \n\r\n" +
                "" + System.Environment.NewLine + "Name: " + HttpUtility.HtmlEncode(newresult.fullname) + " <br /> \r\n" +
                "" + System.Environment.NewLine + "Address: " + HttpUtility.HtmlEncode(newresult.address) + "<br /> \r\n" +
                "" + System.Environment.NewLine + "Mobile: " + HttpUtility.HtmlEncode(newresult.mobile) + "<br /> \r\n" +
                "" + System.Environment.NewLine + "Message: " + HttpUtility.HtmlEncode(newresult.msg) + "<br /> \r\n" +
                "" + System.Environment.NewLine + " <br /> " + System.Environment.NewLine + "<b>Pharmacy Detail: </b><br />\r\n" +
                "" + System.Environment.NewLine + "Pharmacy Name: " + newresult.firstname + "<br /> \r\n" +
                "" + System.Environment.NewLine + "Contact Person: " + newresult.lastname + "<br /> \r\n" +
                "" + System.Environment.NewLine + "PAN: " + newresult.pan + "<br /> \r\n" +
                "" + System.Environment.NewLine + "Mobile: " + newresult.telephone + "<br />\r\n";
            //Simple Email Sending
            EmailSendFunction.EmailSend(sendEmail);

            return Ok();
        }

        /// <summary>
        /// Runs EmailSend on a thread-pool task; because it is async void, it gives a caller
        /// nothing to await.
        /// </summary>
        private static async void Emails(SendEmail model1) {
            await Task.Run(() => {
                //Email sending
                EmailSendFunction.EmailSend(model1);
            });
        }
        [HttpGet]
        [Route("api/PatientInformation/{id}")]
        [Authorize(Roles = "admin, user")]
        public IHttpActionResult Get(int id) {
            var p = DapperHelper.QueryStoredProcedure<PatientInformationdto>("sp_PharmacyPatientInformationSelect", new {
                @id = id
            }).ToList();
            return Ok(p);
        }
    }
}
