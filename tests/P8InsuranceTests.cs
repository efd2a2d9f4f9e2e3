/*
 * Checks the SSF and HIB insurance routes and the HIB claim-document upload. Each route calls an
 * outside FHIR server under /ssf or /hib (or the claim-document service), and OutsideLog captures
 * the path, query, headers and body of each call. SqlLog captures what is stored afterwards. Each
 * test compares the outgoing request with the patient, scheme or invoice sent in, then checks what
 * the route answered and which procedures stored it. Several tests also pin down that a refusal, a
 * zero amount or a missing document stops the route before it sends or stores anything.
 */
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

/// <summary>SSF and HIB insurance (openIMIS FHIR) through ClientServerApi's controllers.</summary>
public class P8InsuranceTests
{
    /// <summary>
    /// This is the path segment that follows /ssf or /hib on every FHIR request checked below.
    /// </summary>
    private const string Fhir = "/api/api_fhir_r4/";

    [Theory]
    [InlineData("api/Patients", "ssf", "SSF", "ssf-user", "ssf-secret", "", "")]
    [InlineData("api/PatientsHIB", "hib", "HIB", "hib-user", "hib-secret", "FSP880", "District 3")]
    public void PatientsFetchesThePatientFromItsInsurerAndStoresIt(string route, string server, string system, string user, string password, string fsp, string district)
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        // The route is posted with only a query string.
        var patient = P8.Post(route + "?patientid=880123").Json();

        var request = Assert.Single(outside.Requests($"/{server}{Fhir}Patient"));
        Assert.Equal("?identifier=880123", (string)request["query"]);
        Assert.Equal(P8.Basic(user, password), (string)request["headers"]["Authorization"]);
        // Each insurer gets its own Basic credentials and a remote-user header of its server name
        // plus "-remote".
        Assert.Equal(server + "-remote", (string)request["headers"]["remote-user"]);
        Assert.Equal("P880123", (string)patient["id"]);
        Assert.Equal("Given880123", (string)patient["given"]);
        // The patient answered is the insurer's resource: its id and given name are derived from
        // the identifier 880123.
        Assert.Equal("2020-01-14", (string)patient["RegistrationDate"]);
        var stored = Assert.Single(log.Rpc("sp_ssf_patientInsert"));
        Assert.Equal("880123", (string)stored["ssf_identity"]);
        Assert.Equal("9800880123", (string)stored["telephone"]);
        Assert.Equal(system, (string)stored["claim_system"]);
        Assert.Equal(fsp, (string)stored["FSP"]);
        // The stored row carries the claim system of the route. FSP and District are filled for
        // HIB, while SSF stores empty strings for both.
        Assert.Equal(district, (string)stored["District"]);
    }

    [Fact]
    public void PatientsStoresNoPatientThatIsAlreadyStored()
    {
        var log = SqlLog.Start();
        Assert.Equal("P880177", (string)P8.Post("api/Patients?patientid=880177").Json()["id"]);
        // The existence check uses the insurer's patient id P880177, not the identifier 880177
        // that was sent. Because that patient is already counted, no insert follows.
        Assert.Equal("P880177", (string)Assert.Single(log.Rpc("sp_ssf_patientCountById"))["id"]);
        Assert.Empty(log.Rpc("sp_ssf_patientInsert"));
    }

    [Fact]
    public void PatientsAnswersNoPatientForAPatientTheInsurerDoesNotKnow()
    {
        var log = SqlLog.Start();
        var response = P8.Post("api/Patients?patientid=ABC");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // An identifier the insurer does not know still answers 200, but with a null id, and
        // nothing is stored.
        Assert.Null((string)response.Json()["id"]);
        Assert.Empty(log.Rpc("sp_ssf_patientInsert"));
    }

    [Fact]
    public void PatientsDetailAnswersTheInsurersBundle()
    {
        // The insurer's bundle is answered as a raw JSON string under "data", not parsed.
        var data = (string)Api.Get("api/PatientsDetail?patientid=4455").Json()["data"];
        Assert.Contains("\"family\":\"Family4455\"", data);
    }

    [Fact]
    public void PatientsCheckAnswersThePatientsNameFromTheSsfServer()
    {
        var outside = OutsideLog.Start();
        // The answer is the given and family names joined by one space.
        Assert.Equal("Given4455 Family4455", (string)Api.Get("api/PatientsCheck/4455").Json());
        var request = Assert.Single(outside.Requests($"/ssf{Fhir}Patient"));
        Assert.Equal("?identifier=4455", (string)request["query"]);
        Assert.Equal(P8.Basic("ssf-user", "ssf-secret"), (string)request["headers"]["Authorization"]);
        Assert.Equal("ssf-remote", (string)request["headers"]["remote-user"]);
    }

    [Fact]
    public void PatientsHibAllFetchesEachMemberNotYetStoredAndSkipsTheFailures()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/PatientsHIBAll").StatusCode);
        // Both members not yet stored are requested, in this order.
        Assert.Equal(new[] { "?identifier=880100001", "?identifier=88010000X" }, outside.Requests($"/hib{Fhir}Patient").Select(r => (string)r["query"]));
        // Only the member whose fetch succeeds is stored. The failing member is skipped without
        // failing the route.
        Assert.Equal("880100001", (string)Assert.Single(log.Rpc("sp_ssf_patientInsert"))["ssf_identity"]);
    }

    [Fact]
    public void CoverageEligibilityStoresEachSchemeWithItsBalances()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        // The userid from the query string is stored with each scheme.
        var schemes = P8.Post("api/CoverageEligibility?patientid=880123&userid=5").Json().AsArray();

        var body = Assert.Single(outside.Requests($"/ssf{Fhir}CoverageEligibilityRequest")).Body();
        Assert.Equal("CoverageEligibilityRequest", (string)body["resourceType"]);
        Assert.Equal("Patient/880123", (string)body["patient"]["reference"]);
        // The first extension carries today's local date in yyyy-MM-dd form.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), (string)body["extension"][0]["valueString"]);
        Assert.Equal(new[] { "Medical Treatment", "Accident" }, schemes.Select(s => (string)s["schemeName"]));
        Assert.Equal(98770.0, (double)schemes[0]["OPDBalance"]);
        Assert.Equal(1230.0, (double)schemes[0]["usedMoney"]);
        var stored = log.Rpc("sp_ssf_eligibilityInsert");
        // One eligibility row is stored for each scheme the insurer returns, here 2.
        Assert.Equal(2, stored.Count);
        Assert.Equal(5, (int)stored[0]["userid"]);
        Assert.Equal(700000, (double)stored[1]["allowedMoney"]);
    }

    [Theory]
    [InlineData("api/CoverageEligibilityCheck?patientid=880123")]
    [InlineData("api/CoverageEligibilityCheckKYC?patientid=880123")]
    public void CoverageEligibilityChecksAnswerTheInsurersResponse(string route)
    {
        var log = SqlLog.Start();
        // Both check routes pass the insurer's response through as a string under "data" and store
        // nothing.
        Assert.Contains("\"usedMoney\":{\"value\":\"1230.00\"}", (string)Api.Get(route).Json()["data"]);
        Assert.Empty(log.Rpc("sp_ssf_eligibilityInsert"));
    }

    [Theory]
    [InlineData("api/EligibilityCheck/880123")]
    [InlineData("api/EligibilityCheckKYC/880123")]
    public void EligibilityChecksAnswerEverySchemeOfTheSsfServer(string route)
    {
        var outside = OutsideLog.Start();
        var schemes = Api.Get(route).Json()["data"].AsArray();
        Assert.Equal(new[] { "Medical Treatment", "Accident" }, schemes.Select(s => (string)s["schemeName"]));
        Assert.Equal(700000.0, (double)schemes[1]["IPDBalance"]);
        // The parsed schemes carry their balances, and each is tagged with claim system SSF.
        Assert.Equal("SSF", (string)schemes[1]["claim_system"]);
        var request = Assert.Single(outside.Requests($"/ssf{Fhir}CoverageEligibilityRequest"));
        Assert.Equal(P8.Basic("ssf-user", "ssf-secret"), (string)request["headers"]["Authorization"]);
        Assert.Equal("ssf-remote", (string)request["headers"]["remote-user"]);
    }

    [Fact]
    public void CoverageEligibilityKycAsksTheInsurerToUpdateTheKyc()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, P8.Post("api/CoverageEligibilityKYC?patientid=880123&userid=5").StatusCode);
        var extension = Assert.Single(outside.Requests($"/ssf{Fhir}CoverageEligibilityRequest")).Body()["extension"][1];
        Assert.Equal("fhir/extensions/extEncStrJSON", (string)extension["url"]);
        // The second extension carries a JSON command with the KYC update action and the patient's
        // chfId. The KYC call stores no eligibility.
        Assert.Equal("{\"cmd_action\":\"action.doKycUpdate\",\"chfId\":\"880123\"}", (string)extension["valueString"]);
        Assert.Empty(log.Rpc("sp_ssf_eligibilityInsert"));
    }

    [Fact]
    public void EligibilityStoresTheHibBalanceWithItsContractAndFsp()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        var eligibility = P8.Post("api/Eligibility?patientid=880123&userid=5").Json();
        // HIB uses an EligibilityRequest resource rather than a CoverageEligibilityRequest.
        Assert.Equal("EligibilityRequest", (string)Assert.Single(outside.Requests($"/hib{Fhir}EligibilityRequest")).Body()["resourceType"]);
        Assert.Equal(2200.0, (double)eligibility["usedMoney"]);
        var stored = Assert.Single(log.Rpc("sp_ssf_eligibilityInsert"));
        Assert.Equal("Contract/C880123", (string)stored["reference"]);
        Assert.Equal("FSP880", (string)stored["fsp"]);
        // The HIB balance is stored with the contract reference, the FSP and claim system HIB.
        Assert.Equal("HIB", (string)stored["claim_system"]);
    }

    [Fact]
    public void BookingServiceBooksTheInvoiceTotalAndMarksTheBillBooked()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Api.Post("api/BookingService", new { patientid = "880123", bookedAmount = 1, scheme = "Medical", subProduct = "OPD", inv_no = "OD-8801", salestype = "OD", client_claim_id = "CLM8801", client_invoice_no = "OD-8801" });

        // For an OD sale the booked amount is the invoice total read through sp_opdrecTotal.
        Assert.Equal("OD-8801", (string)Assert.Single(log.Rpc("sp_opdrecTotal"))["invoice_no"]);
        var booking = Assert.Single(outside.Requests($"/ssf{Fhir}BookingService")).Body();
        // The caller sent bookedAmount 1, but 1500.5, the invoice total, is what is booked.
        Assert.Equal(1500.5m, (decimal)booking["bookedAmount"]);
        Assert.Equal("880123", (string)booking["Patient"]);
        Assert.Equal("CLM8801", (string)booking["client_claim_id"]);
        // After booking, the OPD bill is marked as booked.
        Assert.Equal("OD-8801", (string)Assert.Single(log.Rpc("sp_opdbillBookedUpdate"))["inv_no"]);
    }

    [Fact]
    public void BookingServiceBooksACreditNoteWithTheCallersAmount()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Api.Post("api/BookingService", new { patientid = "880123", bookedAmount = 250, scheme = "Medical", subProduct = "OPD", inv_no = "SR-8801", salestype = "SR", client_claim_id = "CLM8801", client_invoice_no = "SR-8801" });
        // For an SR sale (a credit note) the caller's 250 is booked as sent, and the credit note
        // is marked instead of the bill.
        Assert.Equal(250m, (decimal)Assert.Single(outside.Requests($"/ssf{Fhir}BookingService")).Body()["bookedAmount"]);
        Assert.Equal("SR-8801", (string)Assert.Single(log.Rpc("sp_CrNoteBookedUpdate"))["inv_no"]);
    }

    [Theory]
    [InlineData("AD", "sp_SalesInfoErrorUpdate")]
    [InlineData("OD", "sp_OPDBIllInfoErrorUpdate")]
    public void BookingServiceRecordsTheInsurersRefusalOnTheBill(string salestype, string procedure)
    {
        var log = SqlLog.Start();
        // The empty patientid makes the insurer refuse the booking.
        Api.Post("api/BookingService", new { patientid = "", bookedAmount = 700, inv_no = "X-1", salestype, client_claim_id = "CLM1", client_invoice_no = "OD-8801" });
        var error = Assert.Single(log.Rpc(procedure));
        Assert.Equal("X-1", (string)error["inv_no"]);
        Assert.Equal("Bad Request", (string)error["msg"]);
        // The refusal is written onto the bill: msg holds the status text and refno holds the
        // insurer's message. An AD sale goes to the sales error procedure and an OD sale to the
        // OPD one.
        Assert.Contains("Patient '' not found", (string)error["refno"]);
    }

    [Fact]
    public void BookingServiceSendsNothingForABookedAmountOfZero()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/BookingService", new { patientid = "880123", bookedAmount = 0, inv_no = "AD-2", salestype = "AD", client_invoice_no = "AD-2" }).StatusCode);
        Assert.Empty(outside.Requests("/ssf"));
        // A booked amount of zero still answers 200, but makes no outside call and no database
        // call at all.
        Assert.Empty(log.Calls());
    }

    [Fact]
    public void BookingPharmacyBooksTheItemsAndTheDocumentsOfTheClaim()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Api.Post("api/BookingPharmacy", new { patientid = "880123", bookedAmount = 1, scheme = "Medical", subProduct = "OPD", inv_no = "SL-8801", salestype = "SL", client_claim_id = "CLM8801", client_invoice_no = "SL-8801" });

        // The pharmacy items are read with claim code SSF.
        Assert.Equal("SSF", (string)Assert.Single(log.Rpc("sp_SSF_SalesServiceListSSF"))["parameterClaimCode"]);
        var booking = Assert.Single(outside.Requests($"/ssf{Fhir}BookingService")).Body();
        // The amount booked is 820, not the caller's 1.
        Assert.Equal(820m, (decimal)booking["bookedAmount"]);
        Assert.Equal(new[] { "Paracetamol 500mg", "OPD consultation" }, booking["item"].AsArray().Select(i => (string)i["productOrService"]["text"]));
        Assert.Equal("NRS", (string)booking["item"][0]["unitPrice"]["currency"]);
        // Each item is priced in NRS, and its product code goes in the first extension.
        Assert.Equal("PAR500", (string)booking["item"][0]["extension"][0]["valueString"]);
        var attachment = Assert.Single(booking["supportingInfo"].AsArray())["valueAttachment"];
        Assert.Equal("SL-8801.pdf", (string)attachment["title"]);
        // The single supporting document is the invoice PDF, named after the invoice and sent as
        // the base64 of the file's bytes. The test compares it with the bytes it reads from disk.
        Assert.Equal(Convert.ToBase64String(File.ReadAllBytes("/etc/os-release")), (string)attachment["data"]);
        // After booking, the sale is marked as booked.
        Assert.Equal("SL-8801", (string)Assert.Single(log.Rpc("sp_salesBookedUpdate"))["inv_no"]);
    }

    [Fact]
    public void BookingPharmacyFailsBeforeSendingWhenADocumentIsMissing()
    {
        var outside = OutsideLog.Start();
        var response = Api.Post("api/BookingPharmacy", new { patientid = "880123", bookedAmount = 1, inv_no = "SL-8802", salestype = "SL", client_claim_id = "CLM8802", client_invoice_no = "SL-8801" });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        // A missing document fails with 500 before anything is sent to the SSF server.
        Assert.Empty(outside.Requests("/ssf"));
    }

    [Fact]
    public void BookingHistoryReplacesTheStoredBookingsOfThePatient()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        P8.Post("api/bookingHistory?patientid=880123&userid=5");
        var payload = Assert.Single(outside.Requests($"/ssf{Fhir}Request")).Body()["payload"];
        Assert.Equal("action.bookingHistory", (string)payload["cmd_action"]);
        Assert.Equal("880123", (string)payload["chfid"]);
        // The user's stored bookings are first deleted and then inserted once per booking
        // returned, here twice, in that order.
        Assert.Equal(new[] { "sp_temp_BookingHistoryDelete", "sp_temp_BookingHistoryInsert", "sp_temp_BookingHistoryInsert" }, log.Calls().Select(c => (string)c["rpc"]));
        var second = log.Rpc("sp_temp_BookingHistoryInsert")[1];
        // The booked amount is stored as the text "4400.00", with the invoice number and userid 5.
        Assert.Equal("4400.00", (string)second["booked"]);
        Assert.Equal("INV-880123-2", (string)second["clientInvoiceNumber"]);
        Assert.Equal(5, (int)second["userid"]);
    }

    [Theory]
    [InlineData("api/SSFClaimCheck", "ssf", "CLM-4455")]
    [InlineData("api/HIBClaimCheck", "hib", "HIB-9911")]
    public void ClaimCheckReadsTheGivenClaimFromItsInsurer(string route, string server, string claim)
    {
        var outside = OutsideLog.Start();
        Assert.Equal(claim, (string)P8.Post($"{route}?claimcode={claim}").Json()["id"]);
        // The claim is read by its code at the end of the Claim path on the matching server.
        Assert.Equal($"/{server}{Fhir}Claim/{claim}", (string)Assert.Single(outside.Requests($"/{server}{Fhir}Claim/"))["path"]);
    }

    [Fact]
    public void SsfAttachmentPostsTheClaimWithItsDocument()
    {
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, P8.Post("api/SSFAttachment").StatusCode);
        // The body is a JSON string holding exactly one document, sent as a PDF.
        var body = JsonNode.Parse((string)Assert.Single(outside.Requests($"/ssf{Fhir}attachments"))["body"]);
        Assert.Equal("application/pdf", (string)Assert.Single(body["documents"].AsArray())["mime"]);
    }

    [Fact]
    public void PatientsImagesAnswersTheImageInBase64()
    {
        var image = (string)Api.Get("api/PatientsImages?image_url=photos/4455.jpg").Json()["image"];
        // The fetched image comes back base64-encoded. Decoding it gives exactly the bytes the
        // image URL served.
        Assert.Equal("image photos/4455.jpg", Encoding.UTF8.GetString(Convert.FromBase64String(image)));
    }

    [Fact]
    public void PatientsImagesFetchesNothingOutsideTheApiPath()
    {
        var outside = OutsideLog.Start();
        // An image_url that climbs out with ".." answers an empty image, and no outside request is
        // made at all.
        Assert.Equal("", (string)Api.Get("api/PatientsImages?image_url=../../../hib/x.jpg").Json()["image"]);
        Assert.Empty(outside.Requests("/"));
    }

    [Fact]
    public void ItemAndServiceListStoresEachItemAndServiceOfThePriceList()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/ItemAndServiceList").StatusCode);
        // One price-list row is stored for each item and service, in list order.
        Assert.Equal(new[] { "PAR500", "AMX250", "SSFOPD" }, log.Rpc("sp_ssf_pricelistInsert").Select(p => (string)p["code"]));
    }

    [Fact]
    public void CapValidationReplacesTheHibCapsOfTheUser()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        P8.Post("api/CapValidation?chfid=880123&userid=5");
        // The cap check sends the patient under the upper-case CHFID query key.
        Assert.Equal("?CHFID=880123", (string)Assert.Single(outside.Requests($"/hib{Fhir}cap-validation"))["query"]);
        // The user's old caps are deleted before the new ones are inserted, so the stored caps are
        // replaced rather than added to.
        Assert.Equal(5, (int)Assert.Single(log.Rpc("sp_capvalidataionCheckDelete"))["userid"]);
        var caps = log.Rpc("sp_capvalidataionCheckInsert");
        Assert.Equal(new[] { "PAR500", "OPD" }, caps.Select(c => (string)c["Code"]));
        Assert.Equal(8, (int)caps[0]["QtyRemain"]);
        // An item keeps its remaining quantity, while the service's QtyRemain is stored as null.
        Assert.Null(caps[1]["QtyRemain"]);
    }

    [Fact]
    public void PatientEmployeeDetailListsTheEmployersOfThePatient()
    {
        var employers = Api.Get("api/PatientEmployeeDetail?patientid=880123").Json().AsArray();
        // The employers are answered in this order, each with its status.
        Assert.Equal(new[] { "E880", "E123" }, employers.Select(e => (string)e["E_SSID"]));
        Assert.Equal("active", (string)employers[0]["status"]);
    }

    [Fact]
    public void PatientEmployeeDetailOfAPatientWithoutEmployersIsAnEmptyList()
    {
        // A patient without employers gets an empty array rather than an error.
        Assert.Empty(Api.Get("api/PatientEmployeeDetail?patientid=0000").Json().AsArray());
    }
}

/// <summary>HIB claim documents: sign-in, claim and one upload per document (HIBFileUploadController).</summary>
public class P8HibClaimDocTests
{
    /// <summary>
    /// With pres 1 a prescription PDF is uploaded as well, and sp_prescriptionfileupload runs once.
    /// With pres 0 neither happens.
    /// </summary>
    [Theory]
    [InlineData(0, new[] { "OD-8801.pdf", "SL-8801.pdf", "xray.jpg" })]
    [InlineData(1, new[] { "OD-8801.pdf", "SL-8801.pdf", "prescription.pdf", "xray.jpg" })]
    public void HibFileUploadUploadsEachDocumentOfTheClaimAndMarksIt(int pres, string[] names)
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Api.Post("api/HIBFileUpload", new { patientid = "880123", claim_code = "HIB8801", userid = 5, init = "2024-05-01", final = "2024-05-02", pres });

        // Signing in to the claim-document service comes first, then one claim is created, then
        // there is one upload per document.
        Assert.Equal("claim-user", (string)Assert.Single(outside.Requests("/claimdoc/user/check.php")).Body()["username"]);
        Assert.Equal("HIB8801", (string)Assert.Single(outside.Requests("/claimdoc/claim/create.php")).Body()["claim_code"]);
        var uploads = outside.Requests("/claimdoc/claim/upload.php").Select(r => r.Body()).ToList();
        Assert.Equal(names, uploads.Select(u => (string)u["name"]));
        // Every upload carries the claim_id answered by the claim creation, not the claim code
        // that was sent.
        Assert.All(uploads, u => Assert.Equal("CLHIB8801", (string)u["claim_id"]));
        Assert.Equal("2024-05-01T00:00:00", (string)Assert.Single(log.Rpc("sp_SSFBillImagePathList"))["init"]);
        Assert.Equal("OD-8801", (string)Assert.Single(log.Rpc("sp_opdbillfileupload"))["inv_no"]);
        Assert.Equal("IM-8801", (string)Assert.Single(log.Rpc("sp_ClaimDocumentsfileupload"))["inv_no"]);
        // The file lists are read for the init to final range, and the bill and the claim
        // documents are each marked once.
        Assert.Equal(pres, log.Rpc("sp_prescriptionfileupload").Count);
    }

    [Fact]
    public void HibFileUploadFailsAndUploadsNothingWhenADocumentIsMissing()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.InternalServerError, Api.Post("api/HIBFileUpload", new { patientid = "880123", claim_code = "HIB8802", init = "2024-05-01", final = "2024-05-02", pres = 1 }).StatusCode);
        // The claim is still created, but the missing document stops the route before the first
        // upload and before any bill is marked.
        Assert.Single(outside.Requests("/claimdoc/claim/create.php"));
        Assert.Empty(outside.Requests("/claimdoc/claim/upload.php"));
        Assert.Empty(log.Rpc("sp_opdbillfileupload"));
    }
}
