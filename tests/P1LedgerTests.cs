/*
 * These tests call the back end's ledger routes over HTTP through Api and check what reached SQL
 * Server through the capture that SqlLog.Start() begins in each test. The checks cover procedure
 * names, parameter names and values, and SQL batch text. The Assert.Single and Assert.Empty checks
 * depend on the log holding only the calls made after Start. Where a test reads rows from an
 * answer, those rows come from the data file named in the class summary.
 */
using System.Net;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Account, group and sub-group codes, the ledger reports, fiscal dates, new numbers and the
/// ledger updates. Rows: stubs/SqlServer/rows/P1.json.
/// </summary>
public class P1LedgerTests
{
    [Fact]
    public void SbcodeListsEachSubGroupWithItsAccounts()
    {
        // The top-level products array holds sub-groups. Each sub-group carries its own products
        // array of accounts, so products[1] is SUNDRY DEBTORS with accounts 1201 and 1202.
        var products = Api.Get("api/sbcode").Json()["products"].AsArray();
        Assert.Equal(new[] { "CASH", "SUNDRY DEBTORS" }, products.Select(p => (string)p["sbname"]));
        Assert.Equal(new[] { 1201, 1202 }, products[1]["products"].AsArray().Select(a => (int)a["ac_code"]));
        Assert.Equal("CASH IN HAND", (string)Assert.Single(products[0]["products"].AsArray())["particular"]);
    }

    [Theory]
    [InlineData("api/grcodeselect/", "sp_GrCodeSelect", "")]
    [InlineData("api/grcodeselect/cap", "sp_GrCodeSelect", "cap")]
    [InlineData("api/AccountcodeSelect/", "sp_accodeSearch", "")]
    [InlineData("api/AccountcodeSelect/ram", "sp_accodeSearch", "ram")]
    [InlineData("api/sbcodeselect?search=deb", "sp_sb_codeInsertSelect", "deb")]
    [InlineData("api/SbcodeSelect", "sp_sb_codeInsertSelect", "")]
    [InlineData("api/PurchaseTerm/Select?search=vat", "sp_purchaseTermsSearch", "vat")]
    public void CodeLookUpsSearchWithTheGivenTextOrNone(string path, string procedure, string search)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get(path).StatusCode);
        // An empty trailing segment or a missing search query must still reach the procedure as ""
        // rather than null. Assert.Single also demands that the procedure ran exactly once.
        Assert.Equal(search, (string)Assert.Single(log.Rpc(procedure))["search"]);
    }

    [Theory]
    [InlineData("api/Sbcode/Insert", "sp_SB_CODEInsert")]
    [InlineData("api/Sbcode1/Update", "sp_SB_CODEUpdate")]
    [InlineData("api/sbcode", "sp_SbCodeInsertUpdate")]
    public void SubGroupSetupPostsTheSubGroup(string path, string procedure)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post(path, new { sb_code = 12, gr_code = 3, particular = "SUNDRY DEBTORS", serial = 2 }).StatusCode);
        var sent = Assert.Single(log.Rpc(procedure));
        // The names are sorted before comparing, so their order doesn't matter. The procedure must
        // still get exactly these four parameters, with none missing and none extra.
        Assert.Equal(new[] { "gr_code", "particular", "sb_code", "serial" }, sent.Select(p => p.Key).OrderBy(k => k));
        Assert.Equal("SUNDRY DEBTORS", (string)sent["particular"]);
        Assert.Equal(3, (int)sent["gr_code"]);
    }

    [Fact]
    public void GeneralLedgerBuildsTheReportThenReadsTheUsersRows()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/GeneralLedger/?ac_code=1201&init=2024-01-01&final=2024-03-31&userid=5&firm=1").StatusCode);
        // The two calls must appear in this order with nothing between them: the report is built
        // first, then the user's rows are read.
        Assert.Equal(new[] { "sp_GeneralLedgerReport", "sp_GeneralLedgerReportSelect" }, log.Calls().Select(c => (string)c["rpc"]));
        var report = log.Rpc("sp_GeneralLedgerReport")[0];
        Assert.Equal(new[] { "ac_code", "final", "firm", "init", "userid" }, report.Select(p => p.Key).OrderBy(k => k));
        Assert.Equal(1201, (int)report["ac_code"]);
        // A query date such as 2024-01-01 reaches SQL as a datetime at midnight, which the log
        // shows as 2024-01-01T00:00:00.
        Assert.Equal("2024-01-01T00:00:00", (string)report["init"]);
        Assert.Equal("2024-03-31T00:00:00", (string)report["final"]);
        Assert.Equal(5, (int)log.Rpc("sp_GeneralLedgerReportSelect")[0]["userid"]);
    }

    [Fact]
    public void ProfitLossReportPassesClosingExAsClosingExp()
    {
        var log = SqlLog.Start();
        Api.Get("api/ProfitLossReport/?init=2024-01-01&final=2024-12-31&opening_inc=1&stock=2500.75&firm=2&closing_ex=1&userid=5&all_firm=0&pl_bs=1&account_type=0");
        var sent = Assert.Single(log.Rpc("sp_PLBSReport"));
        // The query's closing_ex arrives under the procedure parameter name closing_exp. The
        // route's answer is not checked here.
        Assert.Equal(1, (int)sent["closing_exp"]);
        Assert.Equal(2500.75, (double)sent["stock"]);
        Assert.Equal(2, (int)sent["firm"]);
    }

    [Fact]
    public void PartySearchAddsAndRemovesThePartiesOfTheUser()
    {
        var log = SqlLog.Start();
        Api.Post("api/PartySearch/", new { ac_code = 1201, userid = 5, all = false });
        Api.Post("api/PartySearch/Delete", new { ac_code = 0, userid = 5, all = true });
        Api.Get("api/PartySearch1/?userid=5&sb_code=12&sect_code=0");
        Assert.Equal(1201, (int)Assert.Single(log.Rpc("sp_temp_PartySearchInsert"))["ac_code"]);
        // The delete sends all=true with ac_code 0, clearing the user's parties rather than one
        // account.
        Assert.True((bool)Assert.Single(log.Rpc("sp_temp_PartySearchDelete"))["all"]);
        var select = Assert.Single(log.Rpc("sp_temp_PartySearchSelect"));
        // The query carries no search value, yet the procedure receives "".
        Assert.Equal("", (string)select["search"]);
        Assert.Equal(12, (int)select["sb_code"]);
    }

    [Theory]
    [InlineData("api/Jbook?sn=17", "sp_JbookSelect")]
    [InlineData("api/VrSeries?sn=17", "sp_vrSeriesSelect")]
    [InlineData("api/QuickBalance/?ac_code=17&firm=1", "sp_QuickBalance")]
    public void VoucherBooksAndBalanceReadTheGivenEntry(string path, string procedure)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get(path).StatusCode);
        var sent = Assert.Single(log.Rpc(procedure));
        // The book routes send sn and the balance route sends ac_code, so ?? takes whichever one
        // the call carries.
        Assert.Equal(17, (int)(sent["sn"] ?? sent["ac_code"]));
    }

    /// <summary>
    /// B1SC0000042 is gfypref B, gfirmtype 1, Salestype SC, then the number padded to seven digits.
    /// In the purch case the number starts at 1.
    /// </summary>
    [Theory]
    [InlineData("gfypref=B&gfirmtype=1&Salestype=SC&tablename=sales&fieldname=inv_no&cWhere=salestype='SC'", "B1SC0000042")]
    [InlineData("gfypref=B&gfirmtype=1&Salestype=SC&tablename=purch&fieldname=inv_no", "B1SC0000001")]
    public void NewInvoiceNoFollowsTheHighestNumberOrStartsAtOne(string query, string expected)
    {
        Assert.Equal(expected, (string)Api.Get("api/NewInvoiceNo?" + query).Json());
    }

    [Theory]
    [InlineData("tablename=sales%3Bdrop%20table%20sales&fieldname=inv_no")]
    [InlineData("tablename=sales&fieldname=inv_no&cWhere=salestype%3D'SC'%20or%201%3D1")]
    public void NewInvoiceNoRefusesAFilterThatIsNotPlainConditions(string query)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.BadRequest, Api.Get("api/NewInvoiceNo?gfypref=B&gfirmtype=1&Salestype=SC&" + query).StatusCode);
        // The refusal must come before any SQL runs: an empty batch log shows the table name and
        // filter were rejected, not sent.
        Assert.Empty(log.Batches());
    }

    [Fact]
    public void JournalVoucherNumberFollowsTheHighestOfTheYearFirmAndType()
    {
        var log = SqlLog.Start();
        Assert.Equal("B1JV0000100", (string)Api.Get("api/JmasterVrNo?fy=B&firmtype=1&Salestype=JV&firm=1").Json()["vr_no"]);
        // fy, firm and Salestype from the query reach one SQL batch as the fy, firm and vr_type
        // conditions. The next number comes back as B1JV0000100.
        Assert.Contains("where fy='B' and firm=1 and vr_type='JV'", Assert.Single(log.Batches()));
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void FiscalYearsLeaveClosedYearsOutUnlessAsked(bool showClosed, bool filtered)
    {
        var log = SqlLog.Start();
        Api.Get($"api/FiscalYear?final=2024-07-15&show_close_fy={showClosed}");
        var call = Assert.Single(log.Calls());
        // show_close_fy=false adds the account_close='FALSE' condition, and true leaves it out.
        Assert.Equal(filtered, ((string)call["batch"]).Contains("a.account_close='FALSE'"));
        // Unlike the ledger dates, final arrives in the params as the query's text, not as a
        // midnight datetime.
        Assert.Equal("2024-07-15", (string)call["params"]["final"]);
    }

    /// <summary>
    /// The upper bound is inclusive: 2024-07-15 equals acc_finaldt and passes, while 2024-07-16
    /// fails. FiscalDate accepts 2023-07-17 and refuses 2023-07-16.
    /// </summary>
    [Theory]
    [InlineData("api/FiscalYear/Account_date?acc_initdt=2023-07-17&acc_finaldt=2024-07-15&fiscaldt=2024-07-15", true)]
    [InlineData("api/FiscalYear/Account_date?acc_initdt=2023-07-17&acc_finaldt=2024-07-15&fiscaldt=2024-07-16", false)]
    [InlineData("api/FiscalYear/FiscalDate?Fiscaldt=2023-07-17", true)]
    [InlineData("api/FiscalYear/FiscalDate?Fiscaldt=2023-07-16", false)]
    public void DatesOutsideTheFiscalPeriodAreRefused(string path, bool inside)
    {
        var json = Api.Get(path).Json();
        Assert.Equal(inside, (bool)json["result"]);
        Assert.Equal(inside ? "" : "The Date Is Beyond Fiscal Period", (string)json["msg"]);
    }

    [Theory]
    [InlineData("api/LedgerUpdate", "create proc sp_ledger_SbledCode_Update")]
    [InlineData("api/OpbalUpdate", "create proc sp_op_bal_SbledCode_Update")]
    public void LedgerAndOpeningBalanceUpdatesInstallTheirProcedures(string path, string create)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get(path).StatusCode);
        string batch = Assert.Single(log.Batches());
        // The batch is trimmed first, so leading whitespace doesn't hide the create statement.
        Assert.StartsWith(create, batch.Trim());
        // Removing the spaces makes the check independent of the batch's spacing and line layout.
        Assert.Contains("setsbled_code=0wheresbled_codeisnull", batch.Replace(" ", ""));
    }
}
