/*
 * Checks the appointment, referer, upload-download and structure-install routes end to end through
 * HTTP. Each test calls the running API through Api and reads back what reached the database
 * (SqlLog) or the mail log (MailLog). Each log is started just before the request under test, so
 * it captures only the calls that request made. The assertions check the parameters each stored
 * procedure received and the shape of the JSON the route answered. The install tests scan the SQL
 * batches a route sends for the CREATE PROCEDURE of each expected procedure.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

/// <summary>Appointments, referers and the install routes of the OPD, catalogue and challan (part P4).</summary>
public class P4AppointmentTests
{
    /// <summary>
    /// Matches "create", any run of whitespace, "procedure", whitespace, then the name, ignoring
    /// case. The trailing \b stops a name from matching a longer one that starts with it:
    /// sp_AdvanceClearReportSelect does not match sp_AdvanceClearReportSelect2. The name goes into
    /// the pattern unescaped, which works only because the names passed here hold nothing but
    /// letters, digits and underscores.
    /// </summary>
    private static bool Creates(string batch, string procedure) =>
        System.Text.RegularExpressions.Regex.IsMatch(batch, @"create\s+procedure\s+" + procedure + @"\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

    [Fact]
    public void AppointmentCalendarReturnsTheDaysOfTheDepartment()
    {
        // The calendar answers under "inquiries". Assert.Single fails unless the department has
        // exactly one day. The same day must come back in both the bs_date and ad_date forms.
        var day = Assert.Single(Api.GetAs("api/AppointmentCalendar/?grpid=2&hospital_code=1", "khalti", "khalti123").Json()["inquiries"].AsArray());
        Assert.Equal("2080-09-29", (string)day["bs_date"]);
        Assert.Equal("2024-01-14T00:00:00", (string)day["ad_date"]);
    }

    [Fact]
    public void AppointmentDepartmentsAreForThePaymentAppOnly()
    {
        // A normal signed-in session is still refused with 401. Only the app account signed in
        // through GetAs gets the department list.
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Get("api/AppointmentDepart/?hospital_code=1", signedIn: true).StatusCode);
        var depart = Assert.Single(Api.GetAs("api/AppointmentDepart/?hospital_code=1", "khalti", "khalti123").Json()["inquiries"].AsArray());
        Assert.Equal("MEDICINE", (string)depart["groupname"]);
    }

    [Fact]
    public void OnlineAppointmentRequestMailsTheDoctorAndTheOffice()
    {
        // Both logs start before the post, so a mail or call left over from an earlier test cannot
        // satisfy the asserts.
        var mails = MailLog.Start();
        var log = SqlLog.Start();
        var saved = Api.Post("api/OnlineAppointmentRequest", new { request_appointment_date = "2024-01-14", request_appointment_time = "10:30", userid = 3, refid = 4, fever = true, cough = true });
        // The sn in the answer and the id passed to sp_online_appointment_requestById are the same
        // 31. The saved request is read back by the key the insert produced.
        Assert.Equal(31, (int)Assert.Single(saved.Json().AsArray())["sn"]);
        Assert.Equal(31, (int)Assert.Single(log.Rpc("sp_online_appointment_requestById"))["id"]);
        // The mails are checked only after this pause, so any mail that reaches the log later than
        // 300 ms after the response is not seen.
        Thread.Sleep(300);
        // All captured mails are joined into one string, so each Contains below may match a
        // different message. The two To lines show one mail to the doctor's own address and one to
        // the office, both under the doctor's display name.
        string mail = string.Concat(mails.Mails());
        Assert.Contains("To: \"DR. GITA\" <gita@clinic.local>", mail);
        Assert.Contains("To: \"DR. GITA\" <office@localhost>", mail);
        Assert.Contains("Subject: RAM BAHADUR: Telemedicine Request", mail);
        // Each symptom flag set to true adds its name followed by a comma, so fever and cough give
        // "Fever,Cough," with a trailing comma.
        Assert.Contains("Symptoms: Fever,Cough,", mail);
    }

    [Fact]
    public void RequestFilesAndPrescriptionsAreSaved()
    {
        var log = SqlLog.Start();
        // The body is null. The file id and the published flag travel only in the query string.
        Api.Post("api/OnlineAppointmentRequestFile/update?id=5&published=true", null);
        // The unsigned prescription is refused with 401. The Assert.Single at the prescription
        // procedure then proves that only the signed-in post reached the database.
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Post("api/Online_Appointment_Request_Presecription", new { sn = 31, presecription = "REST" }).StatusCode);
        Api.Post("api/Online_Appointment_Request_Presecription", new { sn = 31, presecription = "PARACETAMOL 500" }, signedIn: true);
        Assert.True((bool)Assert.Single(log.Rpc("sp_PatientfileUploadUpdate"))["published"]);
        var prescription = Assert.Single(log.Rpc("sp_online_appointment_request_presecription"));
        Assert.Equal("PARACETAMOL 500", (string)prescription["presecription"]);
    }

    [Fact]
    public void PrescriptionInsertPassesThePrescription()
    {
        var log = SqlLog.Start();
        Api.Post("api/PrescriptionInsert", new { prescription_no = "PR-0005", inv_no = "INV-0007", hospid = 12, ddate = "2024-01-14", followupdays = 7, followup_date = "2024-01-21", admission_id = "IPD-0003" });
        var prescription = Assert.Single(log.Rpc("sp_PrescriptionInsert"));
        Assert.Equal("PR-0005", (string)prescription["prescription_no"]);
        // The date-only followup_date reaches the procedure as a DateTime at midnight.
        Assert.Equal("2024-01-21T00:00:00", (string)prescription["followup_date"]);
        Assert.Equal("IPD-0003", (string)prescription["admission_id"]);
    }

    [Fact]
    public void DoctorUserChatSavesTheMessageAndListsTheConversation()
    {
        var log = SqlLog.Start();
        Api.Post("api/DoctorUserChat", new { userid = 3, doc_id = 4, chat_msg = "fever since monday", ddate = "2024-01-14" });
        Assert.Equal("fever since monday", (string)Assert.Single(log.Rpc("sp_doctor_user_chatInsert"))["chat_msg"]);
        var lists = Api.Get("api/DoctorUserChat?userid=3&doc_id=4").Json()["lists"].AsArray();
        // The list holds the message just saved, followed by the reply that already stood in the
        // seeded rows, compared in that order.
        Assert.Equal(new[] { "fever since monday", "take rest" }, lists.Select(m => (string)m["chat_msg"]));
    }

    [Fact]
    public void UploadedFileIsDownloadedFromTheOnlineFolder()
    {
        // online_path (Web.config) is /tmp/belmedor-online; the code joins the parts with '\'
        File.WriteAllText("/tmp/belmedor-online\\report\\31\\scan.pdf", "PDF-31");
        // On Linux the backslashes written above are ordinary characters, so the file sits
        // directly in /tmp under one long name. The route's backslash join finds it there.
        var response = Api.Get("api/OnlineUploadFileDownload?userid=3&sn=31&filenames=scan.pdf&extension=pdf&file_type=report", signedIn: true);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // The body of the 200 answer is the raw file content.
        Assert.Equal("PDF-31", new StreamReader(response.Content.ReadAsStream()).ReadToEnd());
    }

    // the file is on disk, but not in the uploads of that user and sn, or the caller is not signed in
    [Theory]
    [InlineData("userid=4&sn=31", true, HttpStatusCode.NotFound)]
    [InlineData("userid=3&sn=31", false, HttpStatusCode.Unauthorized)]
    public void UploadedFileOfAnotherUserOrWithoutSignInIsNotServed(string owner, bool signedIn, HttpStatusCode status)
    {
        // The file is written first, so the 404 or 401 comes from the owner or sign-in check,
        // never from a missing file.
        File.WriteAllText("/tmp/belmedor-online\\report\\31\\scan.pdf", "PDF-31");
        Assert.Equal(status, Api.Get($"api/OnlineUploadFileDownload?{owner}&filenames=scan.pdf&extension=pdf&file_type=report", signedIn).StatusCode);
    }

    [Fact]
    public void UploadedFileOutsideTheOnlineFolderIsNotFound()
    {
        // A file name that climbs out of the online folder with ".." is answered 404 rather than
        // with that file's content.
        var response = Api.Get("api/OnlineUploadFileDownload?userid=3&sn=31&filenames=../../../etc/passwd&extension=pdf&file_type=report", signedIn: true);
        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
    }

    [Theory]
    [InlineData("api/Referer", new[] { "4:DR. GITA", "6:DR. HARI" })]
    [InlineData("api/Referer/Radiologist/0", new[] { "6:DR. HARI" })] // radiologists only
    [InlineData("api/Referer/Radiologist/4", new string[0])]
    public void RefererListsKeepOnlyRadiologistsWhereAsked(string path, string[] referers)
    {
        // Each referer becomes "refid:referer", and the list is compared in order. The number
        // after Radiologist changes the result: 0 keeps one radiologist and 4 keeps none.
        Assert.Equal(referers, Api.Get(path).Json().AsArray().Select(r => (int)r["refid"] + ":" + (string)r["referer"]));
    }

    [Fact]
    public void OpdInstallCreatesTheProceduresOfEverySection()
    {
        var log = SqlLog.Start();
        // The install is triggered by a plain GET and must answer 200.
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/ModifyStructure/OPD/All").StatusCode);
        var batches = log.Batches();
        foreach (var procedure in new[]
        {
            "sp_AdvanceClearReportSelect", "sp_AdvanceNewMemberInsert", "sp_AdvanceReceiptPrintSelect", "sp_PatientChangeUpdate",
            "sp_CurrentChangeReportSelect", "sp_tOpdbillDue1TotalSelect", "sp_DoctorAvailableTimeByDay", "sp_DueClearInsert",
            "sp_OpdRegInsert", "sp_PeriodicChangeRegisterSelect", "sp_PrintBillCopyOpdBillUpdate", "sp_PrintReceiptSelect",
            "sp_OpdbillAllInsert", "sp_InsuranceClaimCodeSelect",
        })
        {
            // Each procedure needs at least one batch that creates it. Neither the order of the
            // batches nor any extra procedures are checked.
            Assert.Contains(batches, b => Creates(b, procedure));
        }
        // each creation is recorded in modifyStructureHistory under its menu form
        Assert.Contains(batches, b => b.Contains("values ('sp_AdvanceClearReportSelect', 1, getdate(), 'Success','',127 )"));
        // the registration's receipt procedure is dropped and created again by the registration install
        Assert.Equal(2, batches.Count(b => b.Contains("CREATE procedure sp_Receipt_Insert(")));
    }

    /// <summary>
    /// Each row pairs an install route with one procedure it must create. The route may create
    /// others that are not checked.
    /// </summary>
    [Theory]
    [InlineData("api/ModifyStructure/Catalogue/All", "sp_SpecialitySearch")]
    [InlineData("api/ModifyStructure/Catalogue/WardBedNoSetup/HospitalWardSetup", "sp_wardSelectByWardName")]
    [InlineData("api/ModifyStructure/Challan", "sp_ChallanInsert")]
    [InlineData("api/ModifyStructure/AdvanceClearModify", "sp_AdvanceClearUpdate")]
    [InlineData("api/ModifyStructure/AdvanceClearReportModify", "sp_AdvanceClearReportSelect")]
    [InlineData("api/ModifyStructure/AdvanceReceiptModify", "sp_AdvanceOldMemberInsert")]
    [InlineData("api/ModifyStructure/AdvanceReceiptPrintModify", "sp_AdvanceReceiptPrintSelect")]
    [InlineData("api/ModifyStructure/AdvanceRegisterReportModify", "sp_AdvanceRegSelect")]
    [InlineData("api/ModifyStructure/ChangeClearModify", "sp_ChangeClearPatientList")]
    [InlineData("api/ModifyStructure/CurrentChangeReportModify", "sp_CurrentChangeReportSelect")]
    [InlineData("api/ModifyStructure/InsuranceRegistration", "sp_InsuranceClaimCodeSelect")]
    [InlineData("api/ModifyStructure/OpdBillingModify", "sp_tmpOpdRecInsert")]
    [InlineData("api/ModifyStructure/OpdRegistrationModify", "sp_RegistrationInsert")]
    [InlineData("api/ModifyStructure/PeriodicChangeRegisterModify", "sp_PeriodicChangeRegisterSelect")]
    [InlineData("api/ModifyStructure/PrescriptionGenerateListModify", "sp_OPDBillForPrescriptionSelect")]
    [InlineData("api/ModifyStructure/PrescriptionGenerateModify", "sp_PrescriptionInsert")]
    [InlineData("api/ModifyStructure/PrintBillCopyModify", "sp_CopyPanelRecSelect")]
    [InlineData("api/ModifyStructure/PrintReceiptModify", "sp_PrintReceiptServiceSelect")]
    public void InstallRouteCreatesItsProcedures(string path, string procedure)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get(path).StatusCode);
        Assert.Contains(log.Batches(), b => Creates(b, procedure));
    }
}
