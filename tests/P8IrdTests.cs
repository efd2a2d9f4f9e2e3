/*
 * Drives the IRDSend actions over HTTP and checks two records for each post: the JSON body
 * forwarded to the CBMS endpoint, captured by OutsideLog, and the procedures run, captured by
 * SqlLog. Both logs start before the post, so only that post's traffic is asserted. Accepted posts
 * must end in one sync procedure naming the invoice or credit note. Refused posts must leave none.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>IRD CBMS sales posting through ClientServerWebApi's MVC IRDSendController (/IRDSend/{action}).</summary>
public class P8IrdTests
{
    /// <summary>
    /// Builds a sales bill body whose amounts are consistent: taxable_sales_vat 1000 plus vat 130
    /// gives total_sales 1130. username and invoice_date can be overridden so the refusal cases can
    /// send an empty user or an undelimited date.
    /// </summary>
    private static object Bill(string invoice, string username = "ird-user", string invoice_date = "2080/01/15") => new
    {
        username, password = "ird-pass", seller_pan = "123456789", buyer_pan = "1234", fiscal_year = "207980", buyer_name = "Buyer",
        invoice_number = invoice, invoice_date, total_sales = 1130.0, taxable_sales_vat = 1000.0, vat = 130.0, isrealtime = 1,
    };

    /// <summary>
    /// Credit-note body with a nine-digit buyer_pan and isrealtime 0, so the tests can see the PAN
    /// pass through unchanged and the sync flag come out false.
    /// </summary>
    private static object Return(string creditNote, string credit_note_date = "2080/01/16") => new
    {
        username = "ird-user", password = "ird-pass", seller_pan = "123456789", buyer_pan = "987654321", fiscal_year = "207980", buyer_name = "Buyer",
        ref_invoice_number = "SL-1", credit_note_number = creditNote, credit_note_date, reason_for_return = "damaged", total_sales = 113.0, isrealtime = 0,
    };

    [Fact]
    public void IrdSalesPostSendsTheBillToCbmsAndMarksTheSaleSynced()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        var answer = Api.Post("IRDSend/IRDSalesPost", Bill("SL-" + Guid.NewGuid().ToString("N")[..8])).Json();

        // The CBMS address is read once, through sp_config with item IRD_CBMS_URL.
        Assert.Equal("IRD_CBMS_URL", (string)Assert.Single(log.Rpc("sp_config"))["item"]);
        var bill = Assert.Single(outside.Requests("/ird/api/bill")).Body();
        // The test expects fiscal year 207980 to be sent as 2079.080, and the date's slashes to
        // become dots, so 2080/01/15 is sent as 2080.01.15.
        Assert.Equal("2079.080", (string)bill["fiscal_year"]);
        Assert.Equal("2080.01.15", (string)bill["invoice_date"]);
        // The four-character buyer_pan from Bill is expected to reach CBMS as an empty string.
        Assert.Equal("", (string)bill["buyer_pan"]);
        Assert.Equal(130.0, (double)bill["vat"]);
        // The request's isrealtime 1 becomes a JSON true, both in the bill and in the sync call.
        Assert.True((bool)bill["isrealtime"]);
        var synced = Assert.Single(log.Rpc("sp_SalesIRDSync"));
        Assert.Equal((string)answer["invoice_number"], (string)synced["invoiceno"]);
        Assert.True((bool)synced["isrealtime"]);
    }

    /// <summary>
    /// All three return actions post to the same outside endpoint, but they differ in the procedure
    /// that records the sync.
    /// </summary>
    [Theory]
    [InlineData("IRDSalesReturnPost", "sp_CrnoteIRDSync")]
    [InlineData("IRDSalesReturnPost1", "sp_OpdBillIRDSync")]
    [InlineData("IRDOPDSalesReturnPost", "sp_OpdBillIRDSync")]
    public void IrdSalesReturnPostSendsTheReturnAndMarksTheCreditNoteSynced(string action, string procedure)
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        string creditNote = "CN-" + Guid.NewGuid().ToString("N")[..8];
        Api.Post("IRDSend/" + action, Return(creditNote));

        var billReturn = Assert.Single(outside.Requests("/ird/api/billreturn")).Body();
        Assert.Equal("2080.01.16", (string)billReturn["credit_note_date"]);
        Assert.Equal("987654321", (string)billReturn["buyer_pan"]);
        Assert.Equal("damaged", (string)billReturn["reason_for_return"]);
        var synced = Assert.Single(log.Rpc(procedure));
        Assert.Equal(creditNote, (string)synced["creditnote"]);
        Assert.False((bool)synced["isrealtime"]);
    }

    [Fact]
    public void IrdOpdSalesPostMarksTheOpdBillSynced()
    {
        var log = SqlLog.Start();
        string invoice = "OD-" + Guid.NewGuid().ToString("N")[..8];
        Api.Post("IRDSend/IRDOPDSalesPost", Bill(invoice));
        Assert.Equal(invoice, (string)Assert.Single(log.Rpc("sp_OpdBillIRDSync"))["invoiceno"]);
        // The OPD sale is recorded through its own procedure, and must not also call
        // sp_SalesIRDSync.
        Assert.Empty(log.Rpc("sp_SalesIRDSync"));
    }

    // refused with HTTP 401, or answered with HTTP 200 and the code 104 (a date CBMS can't read) in the body: the post answers 502
    [Theory]
    [InlineData("", "2080/01/15")]
    [InlineData("ird-user", "20800115")]
    public void IrdSalesPostMarksNothingWhenCbmsRefusesTheBill(string username, string date)
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.BadGateway, Api.Post("IRDSend/IRDSalesPost", Bill("SL-REFUSED", username, date)).StatusCode);
        // Exactly one request reaches CBMS when it refuses, so the post is not retried.
        Assert.Single(outside.Requests("/ird/api/bill"));
        Assert.Empty(log.Rpc("sp_SalesIRDSync"));
    }

    [Fact]
    public void IrdSalesReturnPostMarksNothingWhenCbmsRefusesTheCreditNote()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.BadGateway, Api.Post("IRDSend/IRDSalesReturnPost", Return("CN-REFUSED", "20800116")).StatusCode);
        Assert.Single(outside.Requests("/ird/api/billreturn"));
        Assert.Empty(log.Rpc("sp_CrnoteIRDSync"));
    }

    [Fact]
    public void IrdSalesPostFailsForAFiscalYearTooShortToConvert()
    {
        var outside = OutsideLog.Start();
        // A four-character fiscal_year can't be converted like 207980, so the action fails with
        // 500 before any request under /ird goes out.
        var bill = new { username = "ird-user", password = "ird-pass", fiscal_year = "2079", invoice_number = "SL-9", invoice_date = "2080/01/15" };
        Assert.Equal(HttpStatusCode.InternalServerError, Api.Post("IRDSend/IRDSalesPost", bill).StatusCode);
        Assert.Empty(outside.Requests("/ird"));
    }
}
