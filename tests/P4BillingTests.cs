/*
 * Checks the OPD billing routes through HTTP: the per-user temporary bill lines, the final bill
 * insert and read, the bill info updates, transaction counts, service and test reporting, and the
 * token queue. Each test starts SqlLog just before its request and compares the parameters that
 * reached each stored procedure with the values sent or seeded. Some tests also read back rows
 * that only the seeded data provides.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>OPD billing, reporting and the token queue (part P4).</summary>
public class P4BillingTests
{
    [Fact]
    public void TemporaryBillLineIsInsertedAndSummedForTheUser()
    {
        var log = SqlLog.Start();
        // The line's total here would be 2 × 450 = 900.
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/OPDBillTemp", new { servid = 5, servname = "X-RAY", qty = 2, rate = 450.0, ddate = "2024-01-14", userid = 3 }).StatusCode);
        var sum = Assert.Single(Api.Get("api/OPDBillTempSum?userid=3&sum=1").Json().AsArray());
        var line = Assert.Single(log.Rpc("sp_tmpOpdRecInsert"));
        Assert.Equal("X-RAY", (string)line["servname"]);
        Assert.Equal(2, (int)line["qty"]);
        Assert.Equal(3, (int)line["userid"]);
        // The sum procedure receives userid as the text "3", while the insert above receives it as
        // the integer 3.
        Assert.Equal("3", (string)Assert.Single(log.Rpc("sp_tmpopdrecSum"))["userid"]);
        // The sum is 1601 rather than the 900 of the line posted above, so TAMOUNT and TDISCOUNT
        // are what the sum procedure returns from the seeded rows, not a sum computed in the
        // route.
        Assert.Equal(1601m, (decimal)sum["TAMOUNT"]);
        Assert.Equal(90.1m, (decimal)sum["TDISCOUNT"]);
    }

    [Fact]
    public void TemporaryBillLinesAreDeletedByTheUsersId()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/OPDBIllTempDelete", new { userid = 7 }).StatusCode);
        // The serialized parameters must be exactly {"userid":7}: the delete sends the user id and
        // nothing else.
        Assert.Equal("{\"userid\":7}", Assert.Single(log.Rpc("sp_tmpOpdRecDelete")).ToJsonString());
    }

    [Fact]
    public void BillIsInsertedWithItsTotals()
    {
        var log = SqlLog.Start();
        Api.Post("api/OpdBills", new { ddate = "2024-01-14", collection_date = "2024-01-14", report_date = "2024-01-14", Inv_no = "INV-0009", Hospid = 12, Amount = 900.0, Discount = 90.0, Paid = 810.0 });
        var bill = Assert.Single(log.Rpc("sp_OpdbillAllInsert"));
        Assert.Equal("INV-0009", (string)bill["Inv_no"]);
        Assert.Equal(900m, (decimal)bill["Amount"]);
        Assert.Equal(810m, (decimal)bill["Paid"]);
    }

    [Fact]
    public void BillByIdReturnsTheBill()
    {
        var bill = Assert.Single(Api.Get("api/OpdbillById?id=INV-0007").Json().AsArray());
        Assert.Equal("SITA SHARMA", (string)bill["pname"]);
        // OpdbillById answers an array holding one bill, while OpdBills?id answers a single object
        // with labno.
        Assert.Equal("L-77", (string)Api.Get("api/OpdBills?id=INV-0007").Json()["labno"]);
    }

    [Fact]
    public void BillInfoUpdatesNameTheInvoice()
    {
        var log = SqlLog.Start();
        Api.Post("api/opdbillinfoUpdate", new { inv_no = "INV-0007" });
        Api.Post("api/opdbillinfoUpdate1", new { inv_no = "INV-0008" });
        Assert.Equal("INV-0007", (string)Assert.Single(log.Rpc("sp_opdbill_infoUpdate"))["inv_no"]);
        Assert.Equal("INV-0008", (string)Assert.Single(log.Rpc("sp_opdbill_infoUpdate1"))["inv_no"]);
    }

    [Fact]
    public void TransactionCountReturnsTheCountsOfTheRange()
    {
        var counts = Api.Get("api/TransactionCount?init=2024-01-01&final=2024-01-31").Json()["TransactionCount"].AsArray();
        // The two PatientCount values must come back in this order, 42 then 7.
        Assert.Equal(new[] { 42, 7 }, counts.Select(c => (int)c["PatientCount"]));
    }

    [Fact]
    public void ServiceReportingPastTheDemoLimitIsRefusedForAnUnlicensedFirm()
    {
        var log = SqlLog.Start();
        // The route name is spelled "ServcieReportings" as it stands.
        var response = Api.Post("api/ServcieReportings", new { sn = 0, ddate = "2024-01-14", inv_no = "INV-0007", servid = 5, report = "NORMAL" });
        // The answer is the bare JSON string "Demo Expired" rather than an error status.
        Assert.Equal("Demo Expired", (string)response.Json());
        Assert.Equal("COMPANY1", (string)Assert.Single(log.Rpc("sp_config"))["item"]);
        Assert.Contains("select count(*) From TestReporting ", log.Batches());
        // The firm's COMPANY1 config item is read and the existing TestReporting rows are counted,
        // but the insert-or-update procedure is never called once the limit is passed.
        Assert.Empty(log.Rpc("sp_TestReportingInsertUpdate"));
    }

    [Fact]
    public void TestReportingSelectsTheDates()
    {
        var log = SqlLog.Start();
        Api.Get("api/TestReporting/InvoiceList?init=2024-01-01&final=2024-01-31&grpid=3");
        var call = Assert.Single(log.Rpc("sp_TestReportInvoiceList"));
        // The query's init date reaches the procedure as a midnight DateTime, and grpid as the
        // integer 3.
        Assert.Equal("2024-01-01T00:00:00", (string)call["init_date"]);
        Assert.Equal(3, (int)call["grpid"]);
    }

    [Fact]
    public void TokenAllCounterReturnsEachCountersToken()
    {
        var lists = Api.Get("api/TokenAllCounter").Json()["lists"].AsArray();
        // Each token becomes "counterno:tokenNumber", compared in counter order.
        Assert.Equal(new[] { "C1:15", "C2:9" }, lists.Select(t => (string)t["counterno"] + ":" + (int)t["tokenNumber"]));
    }

    [Theory]
    [InlineData("NO", "A", "belmedor..sp_tokennumberupdateposted", 17)]
    [InlineData("YES", "A", "belmedor..sp_tokennumberExtraupdateposted", 18)]
    [InlineData("NO", "B", null, 0)] // no token waiting: nothing is posted
    public void TokenNumberRefreshPostsTheNextTokenOfTheQueue(string extraCall, string prefix, string posted, int id)
    {
        var log = SqlLog.Start();
        Api.Post($"api/TokenNumberRefreshqry/?extra_call={extraCall}&prefix={prefix}&counter=C1&userid=3", null);
        // Only the calls whose rpc name contains "updateposted" are kept. The ?. together with ==
        // true skips log entries whose rpc is null, such as plain batches.
        var updates = log.Calls().Where(c => ((string)c["rpc"])?.Contains("updateposted") == true).ToList();
        // With prefix B there is no waiting token, so no update procedure may run.
        if (posted == null) { Assert.Empty(updates); return; }
        var update = Assert.Single(updates);
        // extra_call YES posts through the Extra procedure with id 18, and NO posts through the
        // plain procedure with id 17. Both names carry the database prefix.
        Assert.Equal(posted, (string)update["rpc"]);
        Assert.Equal(id, (int)update["params"]["id"]);
    }

    [Theory]
    [InlineData("17", HttpStatusCode.OK, 1)] // the token exists: its call is recorded
    [InlineData("99", HttpStatusCode.NotFound, 0)]
    public void TokenRecallRecordsACallOfAnExistingToken(string token, HttpStatusCode status, int calls)
    {
        var log = SqlLog.Start();
        Assert.Equal(status, Api.Post($"api/TokenNumberRefreshqryRecall/?token={token}&prefix=A&counter=C1&userid=3", null).StatusCode);
        // A recall of token 17 answers 200 and records one call insert. A recall of token 99
        // answers 404 and records none.
        Assert.Equal(calls, log.Rpc("belmedor..sp_tokenNumberCallInsert").Count);
    }
}
