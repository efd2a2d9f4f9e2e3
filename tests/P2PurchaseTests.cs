/*
 * Exercises the purchase and purchase-return routes. Each test checks either the parameters SqlLog
 * recorded for a procedure or the JSON rows that P2Route.Reaches returns for a read. The purchase
 * book runs in three steps under one session: a POST fills it, a select reads it back, and a
 * delete by userid, login_id and session_id clears it. The return entry is checked against its
 * procedure's whole parameter list. The last theory shows that an entry without a date fails
 * before any call is recorded.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Part P2: purchase registers and reports, and purchase returns. The purchase book of user 7,
/// the receipt MR-0042 and the return PR-0007 come from stubs/SqlServer/rows/P2.json.
/// </summary>
public class P2PurchaseTests
{
    /// <summary>
    /// Shared query fragment for the period 2024-07-16 to 2024-08-15 at firm 1, prefixed onto most
    /// report paths in the theory below.
    /// </summary>
    private const string Period = "init=2024-07-16&final=2024-08-15&firm=1";

    [Fact]
    public void PurchaseBookIsBuiltForTheSessionReadBackAndCleared()
    {
        var log = SqlLog.Start();
        // One anonymous object supplies the session: its members are copied into the insert body
        // by name, and the whole object is posted to the delete route.
        var session = new { userid = 7, login_id = 2, session_id = 9 };
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/PurchaseBookInsert",
            new { init = "2024-07-16", final = "2024-08-15", firm = 1, ic = true, bulk = false, session.userid, session.login_id, session.session_id }).StatusCode);
        var built = Assert.Single(log.Rpc("sp_PurchaseBookInsert"));
        // Both dates arrive as midnight datetimes, and ic and bulk as booleans; login_id is posted
        // but is not among the checked values.
        Assert.Equal(("2024-07-16T00:00:00", "2024-08-15T00:00:00", 1, true, false, 7, 9),
            ((string)built["init"], (string)built["final"], (int)built["firm"], (bool)built["ic"], (bool)built["bulk"], (int)built["userid"], (int)built["session_id"]));

        // The select's result is read as a JSON array, and the comparison is ordered, so the
        // invoices must come back in this order.
        var book = P2Route.Reaches("api/PurchaseBookSelect?userid=7&login_id=2&session_id=9&search=RAM", "sp_PurchaseBookSelect").AsArray();
        Assert.Equal(new[] { ("PU-0101", 12995.0), ("PU-0108", 904.5) }, book.Select(r => ((string)r["inv_no"], (double)r["net"])));

        Assert.Equal(HttpStatusCode.OK, Api.Post("api/DeleteByUseridFromtPurchBook", session).StatusCode);
        // Clearing is matched on all three session keys, so a delete that dropped login_id or
        // session_id would fail here.
        var cleared = Assert.Single(log.Rpc("sp_DeleteByUseridFromtPurchBook"));
        Assert.Equal((7, 2, 9), ((int)cleared["userid"], (int)cleared["login_id"], (int)cleared["session_id"]));
    }

    [Fact]
    public void MrnPrintAnswersEachLineWithTheColumnsOfItsInvoice()
    {
        // MR-0042 gives one row per product line; a flag column can be an empty string on one line
        // and set on the other, as s_price_flag H and i_price_flag L are.
        var lines = P2Route.Reaches("api/PrintMRN?mrnno=MR-0042", "sp_PrintMRN").AsArray();
        Assert.Equal(new[] { ("PARACETAMOL 500MG TAB", 100.0, 33.33, "H", ""), ("AMOXYCILLIN 250MG CAP", 20.0, 20.0, "", "L") },
            lines.Select(l => ((string)l["prodname"], (double)l["qty"], (double)l["margin"], (string)l["s_price_flag"], (string)l["i_price_flag"])));
        // the invoice's own cc_inc, bill_date and vat come under the names the procedure gives them
        Assert.All(lines, l => Assert.Equal(("B-77", 1, "2024-07-17T00:00:00", 1495.0, 12995.0),
            ((string)l["bill_no"], (int)l["cc_inc_"], (string)l["bill_date_"], (double)l["details_vat"], (double)l["net"])));
    }

    /// <summary>
    /// Each case names only a path and the procedure it should end at. Several routes end at a
    /// procedure named differently, such as SupplierNetPurchaseReport at sp_NetPurchaseReport,
    /// PurchaseReport at sp_PurchaseReport1 and ProductwisePurchaseExport at sp_purcdetAll.
    /// </summary>
    [Theory]
    [InlineData("api/PurchaseVatReport?" + Period + "&pt_code=412", "sp_PurchaseVatReport")]
    [InlineData("api/CompanywisePurchaseSummarySelect?" + Period, "sp_CompanywisePurchaseSummarySelect")]
    [InlineData("api/CompanywisePurchaseSummarySum?" + Period, "sp_CompanywisePurchaseSummarySum")]
    [InlineData("api/CompanywisePurchaseSummaryGet?" + Period, "sp_CompanywisePurchaseSummaryGet")]
    [InlineData("api/CompanywisePurchaseSummarySumGet?" + Period, "sp_CompanywisePurchaseSummarySumGet")]
    [InlineData("api/SupplierwisePurchaseSummarySelect?" + Period + "&ic=true", "sp_SupplierwisePurchaseSummarySelect")]
    [InlineData("api/SupplierwisePurchaseSummarySum?" + Period + "&ic=false", "sp_SupplierwisePurchaseSummarySum")]
    [InlineData("api/SupplierwisePurchaseDetailSelect?" + Period + "&pt_code=412&ic=true", "sp_SupplierwisePurchaseDetailSelect")]
    [InlineData("api/SupplierwisePurchaseDetailSum?" + Period + "&pt_code=412&ic=false", "sp_SupplierwisePurchaseDetailSum")]
    [InlineData("api/SupplierNetPurchaseReport?" + Period, "sp_NetPurchaseReport")]
    [InlineData("api/SupplierVsCompanyReport?" + Period + "&pt_code=412", "sp_SupplierVsCompanyReport")]
    [InlineData("api/ProductwiseSupplierPurchaseDetails?" + Period + "&pt_code=412&md_code=1001&compcode=3&search=PARA", "sp_purchDetailDrug")]
    [InlineData("api/ProductPriceCompareByMdcode?md_code=1001&search=PC24", "sp_ProductPriceCompareByMdcode")]
    [InlineData("api/PurchaseSalesReportAmount?" + Period + "&amount=5000.5", "sp_PurchaseSalesReportAmount")]
    [InlineData("api/PurchaseBookTotalSelect?userid=7&login_id=2&session_id=9&search=RAM", "sp_PurchaseBookTotalSelect")]
    [InlineData("api/PurchaseDetailExport?" + Period, "sp_PurchaseDetailExport")]
    [InlineData("api/PurchaseDetailExportSelect?" + Period, "sp_PurchaseDetailExportSelect")]
    [InlineData("api/ProductwisePurchaseExport?" + Period, "sp_purcdetAll")]
    [InlineData("api/PurcdetFlagReport?" + Period, "sp_PurcdetFlagReport")]
    [InlineData("api/PurcdetFlagFreeReport?" + Period, "sp_PurcdetFlagFreeReport")]
    [InlineData("api/PurchStockHighLowPrice?" + Period, "sp_PurchStockHighLowPrice")]
    [InlineData("api/PurchaseDetailReport?" + Period, "sp_PurchaseDetailReport")]
    [InlineData("api/PurchaseReport?init=2024-07-16&final=2024-08-15", "sp_PurchaseReport1")]
    [InlineData("api/PurchaseReturnTotalCount?" + Period, "sp_PurchaseReturnTotalCount")]
    [InlineData("api/PurchaseReturnRegister?" + Period + "&pt_code=412&ic=true&posted=1", "sp_PurchaseReturnRegister")]
    [InlineData("api/PurchaseReturnRegisterSum?" + Period + "&pt_code=0&ic=false&posted=2", "sp_PurchaseReturnRegisterSum")]
    [InlineData("api/CompanywisePurchaseReturnSummary?" + Period, "sp_CompanywisePurchaseReturnSummary")]
    [InlineData("api/CompanywisePurchaseReturnSummarySum?" + Period, "sp_CompanywisePurchaseReturnSum")]
    [InlineData("api/CompanywisePurchaseReturnSummaryFromPredet?" + Period, "sp_CompanywisePurchaseReturnSummaryFromPredet")]
    [InlineData("api/CompanywisePurchaseReturnSumFromPredet?" + Period, "sp_CompanywisePurchaseReturnSumFromPredet")]
    [InlineData("api/SupplierwisePurchaseReturnDetail?" + Period + "&pt_code=412&ic=true", "sp_SupplierwisePurchaseReturnDetail")]
    [InlineData("api/SupplierwisePurchaseReturnDetailSum?" + Period + "&pt_code=412&ic=false", "sp_SupplierwisePurchaseReturnDetailSum")]
    [InlineData("api/SupplierwisePurchaseReturnSummarySelect?" + Period + "&ic=true", "sp_SupplierwisePurchaseReturnSummary")]
    [InlineData("api/SupplierwisePurchaseReturnSum?" + Period + "&ic=false", "sp_SupplierwisePurchaseReturnSum")]
    [InlineData("api/ProductwiseSupplierPurchaseReturnDetails?" + Period + "&pt_code=412&md_code=1001&compcode=3&search=PARA", "sp_purretuDetailDrug")]
    [InlineData("api/PurchaseReturnReport?inv_no=PR-0007", "sp_PurchaseReturnReport")]
    public void PurchaseOrReturnRegisterReachesItsProcedureWithTheRequestsValues(string path, string procedure)
    {
        // P2Route.Reaches is given the path and the procedure name; its result is not used here.
        P2Route.Reaches(path, procedure);
    }

    [Fact]
    public void PurchaseReturnEntryPassesTheHeaderAndTheSessionWhoseLinesItMoves()
    {
        var log = SqlLog.Start();
        // The return is posted to PurchaseReturnInsert but recorded under
        // sp_PurchaseReturnInsertFromtempSalrec, and the session keys go along with the header.
        var response = Api.Post("api/PurchaseReturnInsert", new
        {
            ddate = "2024-08-02", fy = "81", comp_code = 3, inv_no = "PR-0007", firm = 1, mrn = "MR-0042", bill_no = "B-77", bill_date = "2024-07-17",
            pt_code = 412, amount = 400.0, vat = 52.0, salestype = "PR", cash = "N", new_ = true, userid = 7, login_id = 2, session_id = 9,
        });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var sent = Assert.Single(log.Rpc("sp_PurchaseReturnInsertFromtempSalrec"));
        // exactly the parameters of the procedure that ModifyStructure installs
        Assert.Equal(("ddate fy comp_code inv_no firm mrn bill_no bill_date pt_code amount discount vat freight excise cc_charge cc_free billtime remarks posted " +
            "bulk_code bulk_issue bulk_post scheme rd extra adjust vat_inc cc_inc salestype paid ac_code rebate_naration new_ cash div_id bulk userid login_id session_id")
            .Split(' ').OrderBy(n => n), sent.Select(p => p.Key).OrderBy(n => n));
        // bill_date 2024-07-17 must reach the procedure as 2024-07-17T00:00:00, while cash N and
        // new_ true keep their string and boolean types.
        Assert.Equal(("PR-0007", "2024-07-17T00:00:00", 412, 400.0, "PR", "N", true, 7, 9),
            ((string)sent["inv_no"], (string)sent["bill_date"], (int)sent["pt_code"], (double)sent["amount"], (string)sent["salestype"], (string)sent["cash"], (bool)sent["new_"], (int)sent["userid"], (int)sent["session_id"]));
    }

    [Fact]
    public void PurchaseReturnSlipAnswersTheReturnWithItsLines()
    {
        // The slip for PR-0007 must hold exactly one line, which carries the return's number,
        // party, net and net in words beside the product's qty and rate.
        var line = Assert.Single(P2Route.Reaches("api/PurchaseReturnSlip?mrnno=PR-0007", "sp_PurchaseReturnSlip").AsArray());
        Assert.Equal(("PR-0007", "RAM PHARMA SUPPLIERS", 452.0, "FOUR HUNDRED FIFTY TWO ONLY", "PARACETAMOL 500MG TAB", 5.0, 80.0),
            ((string)line["inv_no"], (string)line["particular"], (double)line["net"], (string)line["netinwords"], (string)line["prodname"], (double)line["qty"], (double)line["rate"]));
    }

    // an entry's dates are not nullable: one left out is refused with the error before anything reaches the database
    [Theory]
    [InlineData("api/PurchaseBookInsert")]
    [InlineData("api/PurchaseReturnInsert")]
    [InlineData("api/StockAdjustmentShortInsert")]
    [InlineData("api/StockAdjustmentXcessInsert")]
    [InlineData("api/InPatientCashReceiptRefundInsert")]
    public void EntryWithoutItsDateFailsBeforeTheDatabase(string route)
    {
        var log = SqlLog.Start();
        // The body has firm, inv_no and userid but no date for any of the five routes. The failure
        // must be a 500 whose JSON text contains the SqlClient message for a datetime outside SQL
        // Server's range.
        var response = Api.Post(route, new { firm = 1, inv_no = "X-1", userid = 7 });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("SqlDateTime overflow", response.Json().ToJsonString());
        // An empty Calls() list means no call was recorded before the failure.
        Assert.Empty(log.Calls());
    }
}
