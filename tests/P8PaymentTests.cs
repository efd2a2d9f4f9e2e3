/*
 * Exercises the eSewa, Fonepay and Khalti routes and the lists the eSewa app reads. Each test
 * asserts up to three things: what the API answers, which requests reached the outside payment
 * services (OutsideLog) and which procedures ran (SqlLog). Tests that need a paid transaction mark
 * it paid through P8.Paid before starting the SQL log, so the log holds only the route's own
 * calls. Signatures are recomputed with P8.Hmac512 and compared with what the routes send or
 * answer. Which of the two merchant secrets, DevKey or LiveKey, a route signs with is part of what
 * each test pins down.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>eSewa, Fonepay and Khalti payments, and the lists the eSewa app reads.</summary>
public class P8PaymentTests
{
    private const string DevKey = "esewa-dev-key", LiveKey = "esewa-key";
    /// <summary>
    /// The dynamic QR download path. The status check uses the sibling thirdPartyDynamicQrGetStatus
    /// path under the same prefix.
    /// </summary>
    private const string QrDownload = "/fonepay-dev/convergent-merchant-web/api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrDownload";

    /// <summary>
    /// Appends eight hex characters of a new Guid, so each run marks a different PRN or pid as
    /// paid.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public void ESewaQrCodeAsksFonepayForTheQrOfThePaymentAndStoresIt()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        var answer = Api.Get("api/eSewaQrCode/QR-8801").Json();

        // The invoice number from the route becomes the inv_no parameter of the payment lookup.
        Assert.Equal("QR-8801", (string)Assert.Single(log.Rpc("belmedor..sp_OnlinePyamentSelect"))["inv_no"]);
        var qr = Assert.Single(outside.Requests(QrDownload)).Body();
        Assert.Equal("1250", (string)qr["amount"]);
        Assert.Equal("PRN8801", (string)qr["prn"]);
        Assert.Equal("DEVMERCHANT", (string)qr["merchantCode"]);
        Assert.Equal("esewa-dev-user", (string)qr["username"]);
        // dataValidation is the LiveKey HMAC of amount, prn, merchantCode, the literal OPD and the
        // invoice number, joined by commas in that order.
        Assert.Equal(P8.Hmac512(LiveKey, "1250,PRN8801,DEVMERCHANT,OPD,QR-8801"), (string)qr["dataValidation"]);
        var stored = Assert.Single(log.Rpc("sp_OnlinePaymentQrCodeUpdate"));
        // Fonepay's QR message is stored verbatim under sn 8801.
        Assert.Equal("fonepay://pay?merchant=DEVMERCHANT&prn=PRN8801&amount=1250", (string)stored["qrCodeMessage"]);
        Assert.Equal(8801, (int)stored["sn"]);
        // Base64 of a JPEG starts with /9j/ because the file begins with the bytes FF D8 FF, so
        // the answer is a JPEG picture.
        Assert.StartsWith("/9j/", (string)answer["imgbase64"]);
        Assert.Equal("PRN8801", (string)answer["data"][0]["prn"]);
    }

    [Fact]
    public void ESewaQrCodeDrawsAStoredQrWithoutAskingFonepay()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        // For a payment whose QR is already stored, the picture is drawn from that stored message:
        // no Fonepay request and no store call.
        Assert.StartsWith("/9j/", (string)Api.Get("api/eSewaQrCode/QR-8802").Json()["imgbase64"]);
        Assert.Empty(outside.Requests("/fonepay"));
        Assert.Empty(log.Rpc("sp_OnlinePaymentQrCodeUpdate"));
    }

    [Fact]
    public void ESewaQrCodeAllMakesTheQrOfTheCountersPayment()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        // The All route takes a counter instead of an invoice number. The test expects the QR to
        // be fetched for PRN8803 and stored under sn 8803.
        Assert.StartsWith("/9j/", (string)Api.Get("api/eSewaQrCode/All/8801").Json()["imgbase64"]);
        Assert.Equal(8801, (int)Assert.Single(log.Rpc("belmedor..sp_OnlinePyamentSelectAll"))["counter"]);
        Assert.Equal("PRN8803", (string)Assert.Single(outside.Requests(QrDownload)).Body()["prn"]);
        Assert.Equal(8803, (int)Assert.Single(log.Rpc("sp_OnlinePaymentQrCodeUpdate"))["sn"]);
    }

    [Fact]
    public void StatusVerifyUpdateLeavesAnUnpaidQrPending()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        // This postdate is recent enough for the route to ask Fonepay. An unpaid answer leaves the
        // status row untouched.
        var answer = Api.Get("api/eSewaQrCode/StatusVerifyUpdate/?inv_no=QR-8801&postdate=2024-05-01T09:58:00").Json();
        Assert.Equal("pending", (string)answer["paymentStatus"]);
        var status = Assert.Single(outside.Requests("/fonepay-dev/convergent-merchant-web/api/merchant/merchantDetailsForThirdParty/thirdPartyDynamicQrGetStatus")).Body();
        Assert.Equal("PRN8801", (string)status["prn"]);
        // The status request signs only prn and merchantCode, with LiveKey.
        Assert.Equal(P8.Hmac512(LiveKey, "PRN8801,DEVMERCHANT"), (string)status["dataValidation"]);
        Assert.Empty(log.Rpc("belmedor..sp_onlinepaymentStausUpdate"));
    }

    [Fact]
    public void StatusVerifyUpdateRecordsAPaidQrWithItsTrace()
    {
        P8.Paid("fonepay/test/paid?merchantCode=DEVMERCHANT&prn=PRN8802");
        var log = SqlLog.Start();
        var answer = Api.Get("api/eSewaQrCode/StatusVerifyUpdate/?inv_no=QR-8802&postdate=2024-05-01T09:59:30").Json();
        Assert.Equal("success", (string)answer["paymentStatus"]);
        var update = Assert.Single(log.Rpc("belmedor..sp_onlinepaymentStausUpdate"));
        Assert.Equal("success", (string)update["jsonstatus"]);
        Assert.Equal("QR-8802", (string)update["inv_no"]);
        // The trace id from Fonepay is both answered to the caller and stored with the success
        // status.
        Assert.Equal((string)answer["fonepayTraceId"], (string)update["fonepayTraceId"]);
    }

    [Fact]
    public void StatusVerifyUpdateExpiresAQrOlderThanThreeMinutesWithoutAskingFonepay()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        // This postdate is more than three minutes before the database time, so the route answers
        // Expired and records expired without calling Fonepay.
        var answer = Api.Get("api/eSewaQrCode/StatusVerifyUpdate/?inv_no=QR-8801&postdate=2024-05-01T09:56:59").Json();
        Assert.Equal("Expired", (string)answer["paymentStatus"]);
        // sp_serverdate is the only batch run, which shows that the age check uses the database's
        // time.
        Assert.Equal("sp_serverdate", Assert.Single(log.Batches()));
        Assert.Equal("expired", (string)Assert.Single(log.Rpc("belmedor..sp_onlinepaymentStausUpdate"))["jsonstatus"]);
        Assert.Empty(outside.Requests("/fonepay"));
    }

    [Fact]
    public void CancelMarksThePaymentCancelled()
    {
        var log = SqlLog.Start();
        P8.Post("api/eSewaQrCode/Cancel/8801");
        var update = Assert.Single(log.Rpc("belmedor..sp_onlinepaymentStausUpdate"));
        Assert.Equal("cancel", (string)update["jsonstatus"]);
        // The route segment 8801 is passed to the procedure as the integer inv_no.
        Assert.Equal(8801, (int)update["inv_no"]);
    }

    [Theory]
    [InlineData("api/eSewaQrCode/FonePayBankGenerateHash?PID=M1&MD=P&PRN=PR1&AMT=10&CRN=NPR&DT=05/01/2024&R1=a&R2=b&RU=ignored", DevKey, "M1,P,PR1,10,NPR,05/01/2024,a,b,{site}payment/return")]
    [InlineData("api/eSewaQrCode/FonePayBankVerifyHash1?PID=M1&AMT=10&PRN=PR1&BID=NIC&UID=U1", DevKey, "M1,10,PR1,NIC,U1")]
    [InlineData("api/eSewaDataValidation/?userid=1&refid=2", LiveKey, "")]
    public void HashRoutesSignTheValuesWithTheMerchantSecret(string route, string key, string text)
    {
        Assert.Equal(P8.Hmac512(key, text.Replace("{site}", Api.Client.BaseAddress.ToString())), (string)Api.Get(route, signedIn: true).Json());
    }

    [Fact]
    public void FonePayBankGenerateHashSignsNothingWithoutSignIn()
    {
        // Same query as the signing case but without sign-in, so the answer is 401 and no hash.
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Get("api/eSewaQrCode/FonePayBankGenerateHash?PID=M1&MD=P&PRN=PR1&AMT=10&CRN=NPR&DT=05/01/2024&R1=a&R2=b&RU=x").StatusCode);
    }

    // the response's DV is checked against the merchant secret's hash of its fields: the gateway's
    // answer of a failed payment passes, the same answer with its status forged to paid fails
    [Theory]
    [InlineData("PS=false", true)]
    [InlineData("PS=true", false)]
    public void FonePayBankVerifyHashAnswersWhetherTheResponsesHashMatches(string status, bool valid)
    {
        // The DV covers PRN, PID, PS, RC, UID, BC, INI, P_AMT and R_AMT in that order, computed
        // with PS false. It is sent in lower case, which the route is expected to accept.
        string dv = P8.Hmac512(DevKey, "PR1,M1,false,successful,U1,NIC,98,10,10").ToLowerInvariant();
        Assert.Equal(valid, (bool)Api.Get($"api/eSewaQrCode/FonePayBankVerifyHash?PRN=PR1&PID=M1&{status}&RC=successful&UID=U1&BC=NIC&INI=98&P_AMT=10&R_AMT=10&DV={dv}").Json());
    }

    [Fact]
    public void FonePayVerifyRecordsNothingForAnUnpaidPayment()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        var answer = Api.Get("api/FonePayVerify?PID=M1&AMT=10&PRN=PR-UNPAID&BID=NIC&UID=U1&PROGRAM=TELEPRO").Json();
        Assert.Equal("false", (string)answer["response"]["success"]);
        string query = (string)Assert.Single(outside.Requests("/fonepay-client/api/merchantRequest/verificationMerchant"))["query"];
        // The query forwarded to Fonepay ends with a DevKey DV over PID, AMT, PRN, BID and UID.
        // PROGRAM is not part of the signed text.
        Assert.EndsWith("&DV=" + P8.Hmac512(DevKey, "M1,10,PR-UNPAID,NIC,U1"), query);
        Assert.Empty(log.Calls());
    }

    [Theory]
    [InlineData("TELEPRO", "sp_online_appointment_requestUpdate")]
    [InlineData("SHOPPING", "sp_onlineShoppingOrder_payment")]
    public void FonePayVerifyRecordsAPaidPaymentForItsProgram(string program, string procedure)
    {
        string prn = Unique("PR");
        P8.Paid($"fonepay-client/test/paid?PID=M1&PRN={prn}&AMT=10");
        var log = SqlLog.Start();
        // Whichever procedure PROGRAM selects, UID is stored as token_number and PRN as tranId.
        Assert.Equal("10", (string)Api.Get($"api/FonePayVerify?PID=M1&AMT=10&PRN={prn}&BID=NIC&UID=U7&PROGRAM={program}").Json()["response"]["txnAmount"]);
        var update = Assert.Single(log.Calls());
        Assert.Equal(procedure, (string)update["rpc"]);
        Assert.Equal("U7", (string)update["params"]["token_number"]);
        Assert.Equal(prn, (string)update["params"]["tranId"]);
    }

    [Fact]
    public void ESewaTransrecRecordsNothingForAnUnpaidPayment()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal("failure", (string)Api.Get("api/eSewaTransrec?amt=100&scd=EPAYTEST&pid=P-UNPAID&rid=R1&PROGRAM=TELEPRO").Json()["status"]);
        // eSewa's transrec check receives amt, scd, pid and rid unchanged, with PROGRAM left out.
        Assert.Equal("?amt=100&scd=EPAYTEST&pid=P-UNPAID&rid=R1", (string)Assert.Single(outside.Requests("/esewa/epay/transrec"))["query"]);
        Assert.Empty(log.Calls());
    }

    [Theory]
    [InlineData("api/eSewaTransrec", "&PROGRAM=TELEPRO", "sp_online_appointment_requestUpdate", false)]
    [InlineData("api/eSewaTransrec", "&PROGRAM=SHOPPING", "sp_onlineShoppingOrder_payment", null)]
    [InlineData("api/FonePayTransrec", "", "sp_online_appointment_requestUpdate", null)]
    public void TransrecRecordsAPaymentESewaConfirms(string route, string program, string procedure, bool? all)
    {
        string pid = Unique("P"), rid = Unique("R");
        P8.Paid($"esewa/test/paid?amt=250&scd=EPAYTEST&pid={pid}&rid={rid}");
        var log = SqlLog.Start();
        Assert.Equal("Success", (string)Api.Get($"{route}?amt=250&scd=EPAYTEST&pid={pid}&rid={rid}{program}").Json()["status"]);
        var update = Assert.Single(log.Calls());
        Assert.Equal(procedure, (string)update["rpc"]);
        Assert.Equal(rid, (string)update["params"]["token_number"]);
        Assert.Equal(pid, (string)update["params"]["tranId"]);
        Assert.Equal(all, (bool?)update["params"]["all"]);
    }

    [Fact]
    public void KhaltiLoginSignsInWithTheDeviceCredentials()
    {
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, P8.Post("api/KhaltiLogin").StatusCode);
        Assert.Equal("9800000000", (string)Assert.Single(outside.Requests("/khalti/api/auth/device-login/")).Body()["id"]);
    }

    [Fact]
    public void HospitalListAnswersTheHospitalsToAKhaltiUser()
    {
        var log = SqlLog.Start();
        // HospitalList needs a user in the khalti role. The hospitals are expected in the order
        // 8801, 8802.
        var hospitals = Api.GetAs("api/HospitalList", "khalti", "khalti123").Json()["data"].AsArray();
        Assert.Equal(new[] { 8801, 8802 }, hospitals.Select(h => (int)h["hospital_code"]));
        Assert.Single(log.Rpc("sp_hospitalListSelect"));
        // A hospital code in the path selects a single hospital, answered as an object rather than
        // a list.
        Assert.Equal("Pokhara", (string)Api.GetAs("api/HospitalList/8802", "khalti", "khalti123").Json()["data"]["hospital_address"]);
    }

    [Fact]
    public void HospitalListRefusesAUserWithoutTheKhaltiRole()
    {
        // A signed-in caller without the khalti role still gets 401.
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Get("api/HospitalList", signedIn: true).StatusCode);
    }

    [Fact]
    public void SpecialityListAnswersTheSpecialitiesOfTheHospital()
    {
        var log = SqlLog.Start();
        Assert.Equal("Cardiology", (string)Api.Get("api/SpecialityList?hospital_code=8801").Json()["result"][0]["detail"]);
        // The hospital_code from the query string reaches the procedure as an integer.
        Assert.Equal(8801, (int)Assert.Single(log.Rpc("sp_specialitySelectList"))["hospital_code"]);
    }

    [Fact]
    public void DoctorTimeListReadsTheDoctorsTimesOfTheDay()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/DoctorTimeList?hospital_code=8801&doc_id=3&days=SUN").StatusCode);
        // doc_id arrives as an integer and days stays the text SUN.
        var call = Assert.Single(log.Rpc("sp_referer_timeList"));
        Assert.Equal(3, (int)call["doc_id"]);
        Assert.Equal("SUN", (string)call["days"]);
    }
}
