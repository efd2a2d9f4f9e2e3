/*
 * Exercises the member, patient, IPD, discharge and claim-code endpoints over HTTP. Each test
 * checks the stored procedure a request reached, through the SQL log, or the fixture rows a read
 * returns. Member data can also be pushed to another installation; those tests check a log of
 * outgoing requests instead of the SQL log. One route needs a signed-in caller, and posted dates
 * are expected to reach the procedures as midnight timestamps.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>Patients and members, IPD and insurance claim codes (part P4).</summary>
public class P4PatientsTests
{
    [Fact]
    public void MemberEntryPassesTheMemberToSpMemberInsert()
    {
        var log = SqlLog.Start();
        // The MemberAll route reaches sp_Member_Insert, a name unlike the route's, and hospid
        // arrives as an int.
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/MemberAll", new { pname = "GITA KC", address = "DHARAN", sex = "Female", hospid = 40 }).StatusCode);
        var member = Assert.Single(log.Rpc("sp_Member_Insert"));
        Assert.Equal("GITA KC", (string)member["pname"]);
        Assert.Equal(40, (int)member["hospid"]);
    }

    [Fact]
    public void MemberListReturnsTheMembersOfTheHospid()
    {
        var log = SqlLog.Start();
        // The hospid comes from the route path rather than the query string, and it reaches
        // sp_memberselect as an int.
        var members = Api.Get("api/MemberList/12").Json().AsArray();
        Assert.Equal(12, (int)Assert.Single(log.Rpc("sp_memberselect"))["hospid"]);
        Assert.Equal("SITA SHARMA", (string)Assert.Single(members)["pname"]);
    }

    [Fact]
    public void PushMemberDataHandsTheMemberToTheOtherInstallation()
    {
        // OutsideLog records the requests this service sends out, so the test can read the body it
        // forwarded.
        var sent = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/PushMemberData?hospid=12", null).StatusCode);
        var request = Assert.Single(sent.Requests("/api/MemberAll"));
        // The forwarded body is JSON text. It is parsed here to check that the member it carries
        // belongs to hospid 12.
        var member = System.Text.Json.Nodes.JsonNode.Parse((string)request["body"]);
        Assert.Equal(12, (int)member["hospid"]);
        Assert.Equal("SITA SHARMA", (string)member["pname"]);
    }

    [Fact]
    public void PushMemberDataOfAHospidWithoutMemberFails()
    {
        // hospid 99 has no member in the fixtures, so the push reports failure with status 500 and
        // success false.
        var response = Api.Post("api/PushMemberData?hospid=99", null);
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.False((bool)response.Json()["success"]);
    }

    [Fact]
    public void PatientInformationIsForSignedInUsers()
    {
        // Without signing in, the same route answers 401. The log is started only after this
        // refused request.
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Get("api/PatientInformation/5").StatusCode);
        var log = SqlLog.Start();
        var patient = Assert.Single(Api.Get("api/PatientInformation/5", signedIn: true).Json().AsArray());
        Assert.Equal(5, (int)Assert.Single(log.Rpc("sp_PharmacyPatientInformationSelect"))["id"]);
        Assert.Equal("HARI PRASAD", (string)patient["fullname"]);
    }

    [Fact]
    public void RegistrationSlipReturnsTheInvoiceLines()
    {
        // The route keeps its own spelling, RegistraionSlip, and must be called exactly as
        // written.
        var slip = Assert.Single(Api.Get("api/RegistraionSlip?inv_no=R-0042").Json().AsArray());
        Assert.Equal("REGISTRATION", (string)slip["servname"]);
        Assert.Equal("DR. GITA", (string)slip["referer"]);
    }

    [Fact]
    public void OpdRecordInsertPostsTheBillLines()
    {
        var log = SqlLog.Start();
        Api.Post("api/OpdRec/Insert", new { inv_no = "INV-0008", hospid = 12, firm = 1, ndisc = 10, ddate = "2024-01-14" });
        // Inserting an OPD record runs the auto-posting procedure for the bill lines.
        var post = Assert.Single(log.Rpc("sp_OPDRecPostAuto"));
        Assert.Equal("INV-0008", (string)post["inv_no"]);
        // ndisc is read back as the decimal 10, and ddate as a midnight timestamp.
        Assert.Equal(10m, (decimal)post["ndisc"]);
        Assert.Equal("2024-01-14T00:00:00", (string)post["ddate"]);
    }

    [Fact]
    public void IpdBalanceReturnsTheAdmissionsBalance()
    {
        var balance = Assert.Single(Api.Get("api/IPDBalance?ipdno=5").Json().AsArray());
        // The balance keeps its fraction, 1500.5, as a decimal.
        Assert.Equal(1500.5m, (decimal)balance["balance"]);
    }

    [Fact]
    public void DischargeSheetInsertPassesTheSheet()
    {
        var log = SqlLog.Start();
        // Every date field of the sheet is sent. The operation day differs from the rest, so the
        // check below can tell that this field carries its own value.
        Api.Post("api/DischargeSheet/Insert", new
        {
            inv_no = "DS-0003", ipdno = 5, consid = 4, ddate = "2024-01-20", cons_date = "2024-01-20",
            cons_date1 = "2024-01-20", medi_date = "2024-01-20", operation_date = "2024-01-18",
        });
        var sheet = Assert.Single(log.Rpc("sp_DischargeSheetInsert"));
        Assert.Equal("DS-0003", (string)sheet["inv_no"]);
        Assert.Equal(4, (int)sheet["consid"]);
        Assert.Equal("2024-01-18T00:00:00", (string)sheet["operation_date"]);
    }

    [Fact]
    public void DischargeReportsAndLedgerPostingSelectTheirRange()
    {
        var log = SqlLog.Start();
        Api.Get("api/DischargeReport/Select?init=2024-01-01&final=2024-01-31&firm=1&discharge_type=Normal");
        // Count takes no discharge_type, yet its procedure still receives one as an empty string,
        // as the assertion below shows.
        var count = Assert.Single(Api.Get("api/DischargeReport/Count?init=2024-01-01&final=2024-01-31&firm=1").Json().AsArray());
        Api.Get("api/DischargePostLedgerSelect?ddate=2024-01-31&firm=2");
        Assert.Equal("Normal", (string)Assert.Single(log.Rpc("sp_DischargeReportSelectByDateRange"))["discharge_type"]);
        Assert.Equal("", (string)Assert.Single(log.Rpc("sp_DischargeReportCountByDateRange"))["discharge_type"]);
        Assert.Equal(3, (int)count["cnt"]);
        var ledger = Assert.Single(log.Rpc("sp_DischargePostLedgerSelect"));
        // The ledger select takes a single day and a firm. Here firm 2 is used, so it cannot be
        // confused with the firm 1 of the reports above.
        Assert.Equal("2024-01-31T00:00:00", (string)ledger["ddate"]);
        Assert.Equal(2, (int)ledger["firm"]);
    }

    [Fact]
    public void DeathCertificateReportSelectsTheFirmsRange()
    {
        var log = SqlLog.Start();
        // This report sits under the IpdSection route and passes the day range and the firm 3 to
        // its procedure.
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/IpdSection/DeathCertificateReport?init=2024-01-01&final=2024-01-31&firm=3").StatusCode);
        var call = Assert.Single(log.Rpc("sp_DeathCertificateReportByDateRange"));
        Assert.Equal("2024-01-31T00:00:00", (string)call["final"]);
        Assert.Equal(3, (int)call["firm"]);
    }

    [Fact]
    public void DistrictDetailSearchesTheText()
    {
        var log = SqlLog.Start();
        Api.Get("api/DistrictDetailSelect?search=kaski");
        // The search text reaches the procedure unchanged, in lower case.
        Assert.Equal("kaski", (string)Assert.Single(log.Rpc("sp_DistrictDetailSelect"))["search"]);
    }

    [Theory]
    [InlineData("api/InsuranceClaimCode/InsuranceClaimCodeMax", 1000)] // no code given yet: the master's first code
    [InlineData("api/InsuranceClaimCode/InsuranceClaimCodeMaxSSF", 42)] // one after the last code given
    public void InsuranceClaimCodeIsTheNextCode(string path, int expected)
    {
        // Each route answers a single-row array, and the next code is read from its claim_code
        // column.
        var code = Assert.Single(Api.Get(path).Json().AsArray());
        Assert.Equal(expected, (int)code["claim_code"]);
    }
}
