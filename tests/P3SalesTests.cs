/*
 * Drives the sales endpoints over HTTP and checks, through a SQL log started at the top of each
 * test, which stored procedures each request reached and with what parameters. Sales and sales
 * returns both work in two steps. A line is first staged under a user, login and session, then a
 * second request posts everything staged for that session, so both requests carry the same userid,
 * login_id and session_id. Read endpoints are checked against the fixture rows they return. Days
 * posted as plain dates are expected to reach the procedures as midnight timestamps.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P3, sales billing and sales return entry, the sales bill, the reverse entry and the user-wise cash summary.</summary>
public class P3SalesTests
{
    [Fact]
    public void SalesBillingPutsTheLineInTheCartThenBillsTheCartOfTheSession()
    {
        // Each test starts its own log, so Assert.Single on a procedure name expects exactly one
        // call made by this test's requests.
        var log = SqlLog.Start();
        Api.Post("api/tempSalrecInsert", new { id = 501, nid = 7, qty = 2, rate = 1.5, amount = 3.0, partycode = 9, userid = 3, login_id = 4, session_id = 5 });
        // The bill is posted after the line and reuses session 5. The line's qty 2 at rate 1.5
        // matches the header amount of 3.0.
        Api.Post("api/SalesInsertFromtempsalrec", new { firm = 1, ddate = "2024-01-02", fy = "A", inv_no = "S-101", pt_code = 9, amount = 3.0, DISCOUNT = 0.5, paymode = "CASH", userid = 3, login_id = 4, session_id = 5 });
        var line = Assert.Single(log.Rpc("sp_tempSalrecInsert"));
        // The tuple compares four values in one assertion. The casts also fix the types: qty and
        // rate are read as doubles, while the bill's DISCOUNT below is read as a decimal.
        Assert.Equal((501, 2.0, 1.5, 5), ((int)line["id"], (double)line["qty"], (double)line["rate"], (int)line["session_id"]));
        var bill = Assert.Single(log.Rpc("sp_SalesInsertFromtempSalrec"));
        Assert.Equal(("S-101", 9, 0.5m, "CASH"), ((string)bill["inv_no"], (int)bill["pt_code"], (decimal)bill["DISCOUNT"], (string)bill["paymode"]));
        Assert.Equal((3, 4, 5), ((int)bill["userid"], (int)bill["login_id"], (int)bill["session_id"]));
        // The posted day comes back with a midnight time part, so the date is parsed into a date
        // value before it reaches the procedure.
        Assert.Equal("2024-01-02T00:00:00", (string)bill["ddate"]);
    }

    [Fact]
    public void ABillWithoutADateIsRefusedBeforeItReachesTheDatabase()
    {
        var log = SqlLog.Start();
        // Only inv_no and userid are sent, so the bill carries no date at all.
        var response = Api.Post("api/SalesInsertFromtempsalrec", new { inv_no = "S-102", userid = 3 });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.False((bool)response.Json()["success"]);
        Assert.Contains("SqlDateTime", (string)response.Json()["error"]);
        // An empty log shows the request failed before the procedure ran, not inside it.
        Assert.Empty(log.Rpc("sp_SalesInsertFromtempSalrec"));
    }

    [Fact]
    public void BatchesOfADrugComeWithTheirUncommittedQuantity()
    {
        var log = SqlLog.Start();
        // bulk_system is passed as text and reaches sp_Batchselect unchanged, as the last
        // assertion checks.
        var batch = Assert.Single(Api.Get("api/getBatchbyMdcode?md_code=501&bulk_system=YES&firm=1").Json().AsArray());
        // The expiry day comes back as a midnight timestamp, like the other dates.
        Assert.Equal(("B1", 45.0, "2026-05-01T00:00:00"), ((string)batch["batch"], (double)batch["Quantity"], (string)batch["exp_date"]));
        Assert.Equal("YES", (string)Assert.Single(log.Rpc("sp_Batchselect"))["bulk_system"]);
    }

    [Fact]
    public void SalesReturnStagesTheLineThenPostsTheCreditNoteOfTheSession()
    {
        var log = SqlLog.Start();
        // prev_inv_no ties the returned line to the original bill, the same invoice the credit
        // note posts under.
        Api.Post("api/TsalretuDetInsert", new { sn = 1, md_code = 501, batch = "B1", exp_date = "2026-05-01", qty = 2, rate = 1.5, prev_inv_no = "S-101", userid = 3, login_id = 4, session_id = 5 });
        Api.Post("api/SalesReturnInsert", new { ddate = "2024-01-03", fy = "A", inv_no = "S-101", pt_code = 9, amount = 3.0, branchcode = 2, userid = 3, login_id = 4, session_id = 5 });
        var line = Assert.Single(log.Rpc("sp_TsalretuDetInsert"));
        Assert.Equal(("B1", 2.0, "S-101", "2026-05-01T00:00:00"), ((string)line["batch"], (double)line["qty"], (string)line["prev_inv_no"], (string)line["exp_date"]));
        var note = Assert.Single(log.Rpc("sp_SalesReturnInsert"));
        // The note's amount of 3.0 equals the staged line's qty 2 times rate 1.5, and branchcode
        // and session_id arrive as ints.
        Assert.Equal(("S-101", 3.0, 2, 5), ((string)note["inv_no"], (double)note["amount"], (int)note["branchcode"], (int)note["session_id"]));
    }

    /// <summary>
    /// Both routes are expected to end in the same invoice-wise procedure, so one theory covers the
    /// two.
    /// </summary>
    [Theory]
    [InlineData("api/SalesReturnInsertInvoicewise")]
    [InlineData("api/SalesReturnInsertBoth")]
    public void InvoiceWiseReturnsPostThroughTheInvoiceWiseProcedure(string path)
    {
        var log = SqlLog.Start();
        Api.Post(path, new { ddate = "2024-01-03", inv_no = "S-101", userid = 3, login_id = 4, session_id = 5 });
        Assert.Equal("S-101", (string)Assert.Single(log.Rpc("sp_SalesReturnInsertInvoicewise"))["inv_no"]);
    }

    [Fact]
    public void ASaleHeaderReachesSalesInsertWithItsColumns()
    {
        var log = SqlLog.Start();
        // Unlike the cart flow, this header goes straight to sp_SalesInsert with no user or
        // session fields.
        Api.Post("api/SalesInsert", new { firm = 1, ddate = "2024-01-02", inv_no = "S-103", pt_code = 9, amount = 3.5, paymode = "CASH" });
        var sale = Assert.Single(log.Rpc("sp_SalesInsert"));
        Assert.Equal(("S-103", 9, 3.5, "CASH"), ((string)sale["inv_no"], (int)sale["pt_code"], (double)sale["amount"], (string)sale["paymode"]));
    }

    /// <summary>
    /// Each row pairs a route with the procedure it must reach. The Both route maps to a procedure
    /// whose name differs from the route's.
    /// </summary>
    [Theory]
    [InlineData("api/TsalretuDetInsertInvoicewise", "sp_TsalretuDetInsertByInv")]
    [InlineData("api/TsalretuDetInsertBoth", "sp_TempSalesReturnInsertBoth")]
    public void InvoiceReturnLinesReachTheirProcedureWithTheLine(string path, string procedure)
    {
        var log = SqlLog.Start();
        Api.Post(path, new { md_code = 501, batch = "B1", qty = 2, rate = 1.5, prev_inv_no = "S-101", userid = 3, login_id = 4, session_id = 5 });
        var line = Assert.Single(log.Rpc(procedure));
        Assert.Equal((501, "B1", 2.0, "S-101", 5), ((int)line["md_code"], (string)line["batch"], (double)line["qty"], (string)line["prev_inv_no"], (int)line["session_id"]));
    }

    [Fact]
    public void StagedReturnLinesComeBackWithTheirCostPrice()
    {
        // Lines are read back by user, login and session. The second query differs only in session
        // 6 and must return nothing, so the session is part of the filter.
        var line = Assert.Single(Api.Get("api/TsalretuDetSelectByUserid?userid=3&login_id=4&session_id=5").Json().AsArray());
        Assert.Equal(("CETAMOL 500", 2.0, 1.25), ((string)line["particular"], (double)line["qty"], (double)line["calculate_cprice"]));
        Assert.Empty(Api.Get("api/TsalretuDetSelectByUserid?userid=3&login_id=4&session_id=6").Json().AsArray());
    }

    [Fact]
    public void SalesBillGivesTheFirstLineAsTheBillAndEveryLineAsItsDetails()
    {
        var log = SqlLog.Start();
        // original=Y is forwarded as the procedure's original parameter.
        var bill = Api.Get("api/SalesBill?inv_no=S-101&original=Y").Json();
        // SalesBill is a single object taken from the first row, sn 1, while details keeps every
        // row in order.
        Assert.Equal(1, (int)bill["SalesBill"]["sn"]);
        Assert.Equal(new[] { "CETAMOL 500", "AMOXY 250" }, bill["details"].AsArray().Select(d => (string)d["prodname"]));
        // details[1] is the second row, so this rate belongs to the second product.
        Assert.Equal(12.25, (double)bill["details"][1]["rate"]);
        // the procedure lives in the other database that Web.config names (OhterDatabase)
        Assert.Equal("Y", (string)Assert.Single(log.Rpc("belmedor..sp_SalesBillById"))["original"]);
    }

    [Fact]
    public void ReverseEntryChecksTheInvoiceThenReversesIt()
    {
        var log = SqlLog.Start();
        // The check answers an array, and [0] reads the party of its first row.
        Assert.Equal("RAM TRADERS", (string)Api.Get("api/SalesEntryReverseCheck?inv_no=S-101").Json()[0]["particular"]);
        // The reversal is a separate POST that sends a credit-note number and a narration along
        // with the invoice.
        Api.Post("api/SalesReverseEntry", new { ddate = "2024-01-04", inv_no = "S-101", cr_no = "CR-7", naration = "wrong party", userid = 3 });
        var call = Assert.Single(log.Rpc("sp_SalesReverseEntry"));
        Assert.Equal(("S-101", "CR-7", "wrong party"), ((string)call["inv_no"], (string)call["cr_no"], (string)call["naration"]));
    }

    [Fact]
    public void UserWiseCashSummaryIsMadeForTheUserThenSummed()
    {
        var log = SqlLog.Start();
        // The insert builds the summary for the period and user. The sum that follows reads it
        // back for the same user, login and session.
        Api.Post("api/UserwiseCashSummaryInsert", new { init = "2024-01-01", final = "2024-01-31", firm = 1, new_userid = 3, login_id = 4, session_id = 5 });
        Api.Get("api/UserwiseCashSummarySum?new_userid=3&login_id=4&session_id=5");
        var made = Assert.Single(log.Rpc("sp_UserwiseCashSummaryInsert"));
        // final arrives as a midnight timestamp and new_userid as an int.
        Assert.Equal(("2024-01-31T00:00:00", 3), ((string)made["final"], (int)made["new_userid"]));
        Assert.Equal(5, (int)Assert.Single(log.Rpc("sp_UserwiseCashSummarySum"))["session_id"]);
    }
}
