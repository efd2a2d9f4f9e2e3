/*
 * Drives the collection routes through Api and reads back what SqlLog captured, so each test
 * checks the parameters a route hands its stored procedure rather than the rows it answers. Each
 * test calls SqlLog.Start() before its requests. After that, log.Rpc(name) yields one parameter
 * map per recorded call of that procedure, and Assert.Single also requires that the route called
 * it exactly once. Edits and deletes are checked parameter by parameter. The book and ageing
 * reports are checked as a fill call followed by a read under the same user. Two book routes are
 * checked for how they fail when their period is missing.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Collection registers (cash receipts, credit notes, debit notes, draft receipts: books,
/// summaries, edit and delete) and the debtor and supplier reports.
/// </summary>
public class P1CollectionTests
{
    /// <summary>
    /// Dates reach the procedure as midnight datetimes, so final=2024-01-31 must arrive as
    /// 2024-01-31T00:00:00, while firm and comp_code arrive as integers; init is sent but not
    /// checked.
    /// </summary>
    [Fact]
    public void AreawiseCashReceiptSummaryPassesPeriodFirmCompanyAndSearch()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/AreawiseCashReceiptSummary?init=2024-01-01&final=2024-01-31&firm=2&comp_code=7&search=lalit").StatusCode);
        var sent = Assert.Single(log.Rpc("sp_AreawiseCashReceiptSummary"));
        Assert.Equal("2024-01-31T00:00:00", (string)sent["final"]);
        Assert.Equal(2, (int)sent["firm"]);
        Assert.Equal(7, (int)sent["comp_code"]);
        Assert.Equal("lalit", (string)sent["search"]);
    }

    [Fact]
    public void CashReceiptUpdatePostsTheReceiptToItsProcedure()
    {
        var log = SqlLog.Start();
        var response = Api.Post("api/CashReceiptUpdate", new
        {
            R_NO = "B1RC0000012", DDATE = "2024-02-03", PT_CODE = 1201, AMOUNT = 1500.5,
            discount = 20, NARATION = "PART PAYMENT", FIRM = 1, USER = 5, paytype = 1, cheque_no = "CHQ-77",
        });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var sent = Assert.Single(log.Rpc("sp_CashReceiptUpdate"));
        Assert.Equal("B1RC0000012", (string)sent["R_NO"]);
        // AMOUNT keeps its fraction: 1500.5 must not be rounded on its way to the procedure.
        Assert.Equal(1500.5, (double)sent["AMOUNT"]);
        Assert.Equal(1201, (int)sent["PT_CODE"]);
        Assert.Equal("CHQ-77", (string)sent["cheque_no"]);
        // bank_date is not in the posted body, so it must reach the procedure as NULL rather than
        // as a default date.
        Assert.Null(sent["bank_date"]);
    }

    // the parameters of each procedure as its CREATE PROCEDURE text (ModifyStructure) declares them
    [Theory]
    [InlineData("api/CashReceiptUpdate", "sp_CashReceiptUpdate", "DDATE FY PT_CODE AMOUNT VR_NO NARATION USER FIRM VR_TYPE BILLTIME ipd ipdno hospid opd r_type discount disc_naration ac_code paid comp_code sm_code rep_code bank_date p_type card_code ledger_posting tds insurance bank_name cheque_no paytype ssf R_NO")]
    [InlineData("api/CreditNoteUpdate", "sp_CreditNoteUpdate", "DDATE FY HOSPID PT_CODE amount vat discount cc_charge cc_free ac_code naration rep_code user note firm billtime salestype comp_code series member posted ipd ipdno scheme vat_type sm_code opd paid rd claim extra dp_id dm_code department taxable_amount roundoff bedno prev_no new_ div_id PREV_AMOUNT FREIGHT vat_free insurance ref_invoice_number cr_no")]
    [InlineData("api/DebitNoteUpdate", "sp_DebitNoteUpdate", "DDATE FY vr_type pt_code amount vr_no ac_code naration user firm billtime paid comp_code rep_code opening ref_no div_id dr_no")]
    [InlineData("api/DraftReceiptUpdate", "sp_DraftReceiptUpdate", "fy ddate pt_code naration amount bank_code commission vr_no user firm vr_type billtime docno paid comp_code rep_code div_id df_no")]
    public void EditsSendEveryParameterOfTheirProcedure(string path, string procedure, string parameters)
    {
        var log = SqlLog.Start();
        // Only the two dates are posted, so the check is on names alone: every parameter of the
        // procedure must still be sent, and nothing beyond them.
        Assert.Equal(HttpStatusCode.OK, Api.Post(path, new { DDATE = "2024-02-03", bank_date = "2024-02-03" }).StatusCode);
        var sent = Assert.Single(log.Rpc(procedure));
        // Both lists are sorted ignoring case only so that their order agrees. The names are still
        // compared exactly, so a parameter sent as dr_no where DR_NO is listed fails.
        Assert.Equal(parameters.Split(' ').OrderBy(p => p, StringComparer.OrdinalIgnoreCase), sent.Select(p => p.Key).OrderBy(p => p, StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Every delete is posted the same number, and the route must pass it on as the procedure's
    /// only parameter, whatever that parameter is named.
    /// </summary>
    [Theory]
    [InlineData("api/CashReceiptDelete", "sp_CashReceiptDelete", "r_no")]
    [InlineData("api/CreditNoteDelete", "sp_CreditNoteDelete", "cr_no")]
    [InlineData("api/DebitNoteDelete", "sp_DebitNoteDelete", "dr_no")]
    [InlineData("api/DraftReceiptDelete", "sp_DraftReceiptDelete", "df_no")]
    public void DeletesPassOnlyTheNumber(string path, string procedure, string key)
    {
        var log = SqlLog.Start();
        // A dictionary is posted because the number's field name differs per route (r_no, cr_no,
        // dr_no, df_no).
        Assert.Equal(HttpStatusCode.OK, Api.Post(path, new Dictionary<string, string> { [key] = "B1XX0000003" }).StatusCode);
        var sent = Assert.Single(log.Rpc(procedure));
        // Assert.Single on the parameter map requires the delete procedure to receive that one
        // value and no other parameter.
        Assert.Equal("B1XX0000003", (string)Assert.Single(sent).Value);
    }

    [Theory]
    [InlineData("api/CashReceiptDetails?r_no=B1RC0000012", "sp_RbookById", "r_no")]
    [InlineData("api/CreditNoteEditDisplay?ddate=2024-02-03&cr_no=B1RC0000012", "sp_CreditNoteEditDisplay", "cr_no")]
    [InlineData("api/DebitNoteEditDisplay?ddate=2024-02-03&dr_no=B1RC0000012", "sp_DebitNoteEditDisplay", "dr_no")]
    [InlineData("api/DraftReceiptEditDisplay?ddate=2024-02-03&df_no=B1RC0000012", "sp_DraftReceiptEditDisplay", "df_no")]
    public void EditScreensReadTheNumberedEntry(string path, string procedure, string key)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get(path).StatusCode);
        // Only the key named by the case is checked; the ddate sent to three of the edit screens
        // is not asserted.
        Assert.Equal("B1RC0000012", (string)Assert.Single(log.Rpc(procedure))[key]);
    }

    [Fact]
    public void CashReceiptBookFillsTheSessionsCopyThenReadsIt()
    {
        var log = SqlLog.Start();
        // Here ddate is a boolean flag, not a date. The insert and the summary share userid 5,
        // login_id 6 and session_id 7. Neither response is checked, only the calls they cause.
        Api.Post("api/CashReceiptBookInsert", new { ddate = true, init = "2024-01-01", final = "2024-01-31", pay_type = "CHEQUE", firm = 1, userid = 5, login_id = 6, session_id = 7 });
        Api.Get("api/CashReceiptBookSummary?userid=5&login_id=6&session_id=7");
        var insert = Assert.Single(log.Rpc("sp_CashReceiptBookInsert"));
        Assert.Equal("CHEQUE", (string)insert["pay_type"]);
        Assert.True((bool)insert["ddate"]);
        var summary = Assert.Single(log.Rpc("sp_CashReceiptBookSummary"));
        // The three session keys are read from the summary call in a fixed order and compared with
        // 5, 6 and 7 together.
        Assert.Equal(new[] { 5, 6, 7 }, new[] { "userid", "login_id", "session_id" }.Select(k => (int)summary[k]));
        // search is not in the query, yet the summary must still send it as an empty string rather
        // than leave it out or send NULL.
        Assert.Equal("", (string)summary["search"]);
    }

    [Theory]
    [InlineData("api/CreditNoteBookInsert", "success", "message")]
    [InlineData("api/DraftReceiptBookInsert", "status", "error")]
    public void BookWithoutItsPeriodAnswersTheErrorItMet(string path, string flag, string text)
    {
        var log = SqlLog.Start();
        // Posting only userid leaves init and final unset. The two routes report the failure under
        // different JSON field names, given by flag and text, but both must answer 500 with the
        // SqlClient overflow text and record no call at all.
        var response = Api.Post(path, new { userid = 5 });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        var json = response.Json();
        Assert.False((bool)json[flag]);
        Assert.Contains("SqlDateTime overflow", (string)json[text]);
        Assert.Empty(log.Calls());
    }

    [Fact]
    public void PartyAgeingsPassTheAgeLimitsAndTheParty()
    {
        var log = SqlLog.Start();
        // Each limit is sent as its own integer parameter: 30, 60 and 90, along with party 1201.
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/PartyAgeings?limit1=30&limit2=60&limit3=90&pt_code=1201").StatusCode);
        var sent = Assert.Single(log.Rpc("sp_PartyAgeings"));
        Assert.Equal(new[] { 30, 60, 90, 1201 }, new[] { "limit1", "limit2", "limit3", "pt_code" }.Select(k => (int)sent[k]));
    }

    [Theory]
    [InlineData("api/DebtorListSummary?hide_zero=true&userid=5&login_id=6&session_id=7", "sp_DebtorListSummary", "hide_zero")]
    [InlineData("api/DebtorList1Summary?hide_zerobal=true&userid=5&login_id=6&session_id=7", "sp_DebtorList1Summary", "hide_zerobal")]
    public void DebtorListsCanHideZeroBalances(string path, string procedure, string flag)
    {
        // The zero-balance flag has a different name in each list (hide_zero, hide_zerobal), and
        // the query value true must reach the procedure as a boolean.
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get(path).StatusCode);
        var sent = Assert.Single(log.Rpc(procedure));
        Assert.True((bool)sent[flag]);
        Assert.Equal(7, (int)sent["session_id"]);
    }

    [Fact]
    public void SupplierAgeingIsBuiltForTheUserThenRead()
    {
        var log = SqlLog.Start();
        // The fill route calls sp_SupplierAgeings, not a procedure named after the route; the
        // summary read afterwards is matched only on userid 5.
        Api.Post("api/SupplierAgeingsInsert", new { ac_code = 2101, userid = 5, firm = 1 });
        Api.Get("api/SupplierAgeingsSummary?userid=5");
        Assert.Equal(2101, (int)Assert.Single(log.Rpc("sp_SupplierAgeings"))["ac_code"]);
        Assert.Equal(5, (int)Assert.Single(log.Rpc("sp_SupplierAgeingsSummary"))["userid"]);
    }
}
