/*
 * Sales and sales-return report routes are checked in three ways. The first is the procedure each
 * route calls and one of its parameters. The second is the columns of the single row each route
 * answers. The third is the refusal or success of the sales register by date range. Dates are
 * given as yyyy-MM-dd in both queries and bodies.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P3, the sales and sales return registers and reports.</summary>
public class P3ReportTests
{
    /// <summary>
    /// Values are compared as text, so a date such as 2024-01-31 must reach the procedure as
    /// 2024-01-31T00:00:00. Some rows check a parameter that is absent from the query: search ""
    /// for ProductwiseSummary and md_code 0 for salesPrintAll. The route must fill these in with
    /// those values.
    /// </summary>
    [Theory]
    [InlineData("api/DatewiseSalesSummarySelect?ic=true&userid=3&login_id=4&session_id=5", "sp_DatewiseSalesSummarySelect", "ic", "true")]
    [InlineData("api/PartyWiseSalesSummary?ic=false&userid=3&login_id=4&session_id=5", "sp_PartyWiseSalesSummary", "ic", "false")]
    [InlineData("api/PartyInvoiceDetails?init=2024-01-01&final=2024-01-31&salestype=SC&pt_code=9&firm=1", "sp_PartyInvoice", "pt_code", "9")]
    [InlineData("api/ProductWiseSalesSummary?init=2024-01-01&final=2024-01-31&firm=2", "sp_ProductWiseSalesSummary", "firm", "2")]
    [InlineData("api/ProductwiseSummary?init=2024-01-01&final=2024-01-31&firm=1&pt_code=9&type=P", "sp_ProductwiseSummary", "search", "")]
    [InlineData("api/SalesReportByDrugCategory?drugcat=4&md_code=0&init=2024-01-01&final=2024-01-31&firm=1", "sp_SalesReportByDrugCategory", "drugcat", "4")]
    [InlineData("api/UserWiseSalesSummary?ic=true&userid=3&login_id=4&session_id=5", "sp_UserWiseSalesSummary", "ic", "true")]
    [InlineData("api/UserWiseSalesSummarySum?ic=false&userid=3&login_id=4&session_id=5", "sp_UserWiseSalesSummarySum", "ic", "false")]
    [InlineData("api/VatSalesReport?init=2024-01-01&final=2024-01-31&firm=1&ipdno=0", "sp_VatSalesReport", "final", "2024-01-31T00:00:00")]
    [InlineData("api/InsuraceSalesReport?init=2024-01-01&final=2024-01-31&hospid=77", "sp_InsuraceSalesReport", "hospid", "77")]
    [InlineData("api/NetSalesCreditCashPartyLedgerselect?userid=3&ac_code=1101", "sp_NetSalesCreditCashPartyLedgerSelect", "ac_code", "1101")]
    [InlineData("api/SalesViewAll?init=2024-01-01&final=2024-01-31&firm=1", "sp_SalesViewAll", "init", "2024-01-01T00:00:00")]
    [InlineData("api/SalesReturnRegisterSelect?userid=3&login_id=4&session_id=5&search=RAM", "sp_SalesReturnBookSelect", "search", "RAM")]
    [InlineData("api/DateWiseSummaryCrnote?userid=3&login_id=4&session_id=5", "sp_DateWiseSummaryCrnote", "session_id", "5")]
    [InlineData("api/PartyWiseSummaryCrnote?userid=3&login_id=4&session_id=5", "sp_PartyWiseSummaryCrnote", "login_id", "4")]
    [InlineData("api/UserWiseSummaryCrnote?userid=3&login_id=4&session_id=5", "sp_UserWiseSummaryCrnote", "userid", "3")]
    [InlineData("api/salesPrintAll?init=2024-01-01&final=2024-01-31", "sp_salesListForPrint", "md_code", "0")]
    public void EachReportAsksItsProcedureForTheRequestedRange(string path, string procedure, string parameter, string value)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get(path).StatusCode);
        var call = Assert.Single(log.Rpc(procedure));
        // The parameter is read through ToString, so numbers, flags and dates are all matched
        // against the row's string.
        Assert.Equal(value, call[parameter].ToString());
    }

    /// <summary>
    /// Each report must answer exactly one row. Its text column is read with ToString, so a numeric
    /// Net of 118.5 still matches "118.5", while its number column is cast to double.
    /// </summary>
    [Theory]
    [InlineData("api/InsuraceSalesReport?init=2024-01-01&final=2024-01-31&hospid=77", "policyid", "P-1001", "amount", 4.5)]
    [InlineData("api/GroupWiseReport?init=2024-01-01&final=2024-01-31&firm=1&salestype=SC", "particular", "RAM TRADERS", "qty", 30)]
    [InlineData("api/IssueStockSummaryReport?init=2024-01-01&final=2024-01-31", "Department", "WARD A", "amount", 18)]
    [InlineData("api/SalesReportByOrgid?orgid=5&init=2024-01-01&final=2024-01-31&firm=1", "orgname", "STAFF WELFARE", "net", 310.75)]
    [InlineData("api/SalesReturnBookSum?userid=3&login_id=4&session_id=5", "Net", "118.5", "amount", 120.5)]
    [InlineData("api/SalesRetunInvoiceDetails?cr_no=CR-7", "TotalAmountInWords", "Three Only", "Net", 3)]
    [InlineData("api/SalesDetailsByDateRange?init=2024-01-01&final=2024-01-31", "nextstatus", "Packed", "inv_count", 2)]
    [InlineData("api/ProductwiseSummaryDivision?userid=3", "groupname", "WARD A", "dp_id", 101)]
    [InlineData("api/PartyInvoiceDetails?init=2024-01-01&final=2024-01-31&salestype=SC&pt_code=9&firm=1", "inv_no", "S-101", "namount", 3.5)]
    [InlineData("api/SalesViewAll?init=2024-01-01&final=2024-01-31&firm=1", "particular", "RAM TRADERS", "net", 3.25)]
    public void ReportRowsComeBackUnderTheirColumnNames(string path, string textColumn, string text, string numberColumn, double number)
    {
        var row = Assert.Single(Api.Get(path).Json().AsArray());
        Assert.Equal(text, row[textColumn].ToString());
        Assert.Equal(number, (double)row[numberColumn]);
    }

    [Fact]
    public void AGroupWiseReportOfAnotherSalesTypeHasNoRows()
    {
        // The same range with salestype SC answers one RAM TRADERS row in the test above, so the
        // rows must depend on the sales type.
        Assert.Empty(Api.Get("api/GroupWiseReport?init=2024-01-01&final=2024-01-31&firm=1&salestype=CS").Json().AsArray());
    }

    [Fact]
    public void ASalesRegisterWithoutItsDatesAnswersTheFailure()
    {
        var log = SqlLog.Start();
        // The body has no init or final. This failure is reported through success and message,
        // unlike the IPD form, which reports status.
        var response = Api.Post("api/SalesBookByDateRange", new { firm = 1, userid = 3, login_id = 4, session_id = 5 });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        var answer = response.Json();
        Assert.False((bool)answer["success"]);
        Assert.Contains("SqlDateTime", (string)answer["message"]);
        // The procedure must not be called once the dates are missing.
        Assert.Empty(log.Rpc("sp_SalesBookByDateRange"));
    }

    [Fact]
    public void ASalesRegisterIsMadeForTheSessionFromTheChosenFilters()
    {
        var log = SqlLog.Start();
        // With both dates given, the call must carry the chosen insurance flag, company code and
        // session id.
        Api.Post("api/SalesBookByDateRange", new { firm = 1, init = "2024-01-01", final = "2024-01-31", insurance = true, comp_code = 12, userid = 3, login_id = 4, session_id = 5 });
        var call = Assert.Single(log.Rpc("sp_SalesBookByDateRange"));
        Assert.Equal((true, 12, 5), ((bool)call["insurance"], (int)call["comp_code"], (int)call["session_id"]));
    }
}
