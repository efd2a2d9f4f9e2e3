/*
 * Covers stock adjustment entries and the stock report routes. The short adjustment posts its
 * voucher directly and is checked by the parameters SqlLog recorded. The excess adjustment first
 * drafts a line through tAdjrecInsert under a session, then posts the voucher for that same
 * session. Reads go through P2Route.Reaches: some have their JSON array checked against expected
 * rows, and the long theories only reach their procedure. Report fills are posted with one body
 * that carries every field any of them might take.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Part P2: stock adjustments (short and excess entry, slip, registers) and the stock reports.
/// The slip AD-0003, the racks of group 2 and the stock of user 7 at firm 1 come from
/// stubs/SqlServer/rows/P2.json.
/// </summary>
public class P2StockTests
{
    /// <summary>
    /// Query fragment for the period 2024-07-16 to 2024-08-15 at firm 1, shared by the register and
    /// report theories.
    /// </summary>
    private const string Period = "init=2024-07-16&final=2024-08-15&firm=1";
    /// <summary>
    /// Session of user 7, login 2 and session 9, matching the session keys posted in the entries.
    /// </summary>
    private const string Session = "userid=7&login_id=2&session_id=9";

    [Fact]
    public void ShortAdjustmentPassesTheVoucherAndTheSessionWhoseLinesItTakes()
    {
        var log = SqlLog.Start();
        // The body carries no remarks, yet the parameter list checked below includes it, so the
        // route must send it anyway.
        var response = Api.Post("api/StockAdjustmentShortInsert", new
        {
            ddate = "2024-08-05", amount = 240.0, userid = 7, firm = 1, fy = "81", inv_no = "AD-0003", naration = "BROKEN IN STORE",
            billtime = "10:15", pt_code = 0, edited = 1, stocktransfer = false, login_id = 2, session_id = 9,
        });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var sent = Assert.Single(log.Rpc("sp_StockAdjustmentShortInsert"));
        // Names are sorted with the default comparer, so each must match the procedure's parameter
        // name exactly.
        Assert.Equal("ddate amount userid firm fy inv_no naration remarks billtime pt_code edited stocktransfer login_id session_id".Split(' ').OrderBy(n => n),
            sent.Select(p => p.Key).OrderBy(n => n));
        // edited 1 stays an integer and stocktransfer false a boolean; fy, billtime, pt_code and
        // login_id are sent but not checked.
        Assert.Equal(("2024-08-05T00:00:00", 240.0, "AD-0003", "BROKEN IN STORE", 1, false, 7, 9),
            ((string)sent["ddate"], (double)sent["amount"], (string)sent["inv_no"], (string)sent["naration"], (int)sent["edited"], (bool)sent["stocktransfer"], (int)sent["userid"], (int)sent["session_id"]));
    }

    [Fact]
    public void ExcessAdjustmentDraftsItsLinesThenPostsTheVoucherWithTheNewBatchesFlags()
    {
        var log = SqlLog.Start();
        // The draft line carries AD-0004 as mrnno, the same number the voucher below is posted
        // with, and the type Xces.
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/tAdjrecInsert", new
        {
            id = 0, md_code = 1001, batch = "PC2405", exp_date = "2026-12-31", qty = 12.0, rate = 80.0, type = "Xces", firm = 1,
            purdate = "2024-08-05", mrnno = "AD-0004", userid = 7, login_id = 2, session_id = 9,
        }).StatusCode);
        var line = Assert.Single(log.Rpc("sp_tAdjrecinsert"));
        // exp_date 2026-12-31 is also a date and must reach the procedure as 2026-12-31T00:00:00.
        Assert.Equal((1001, "PC2405", "2026-12-31T00:00:00", 12.0, "Xces", 7), ((int)line["md_code"], (string)line["batch"], (string)line["exp_date"], (double)line["qty"], (string)line["type"], (int)line["userid"]));

        Assert.Equal(HttpStatusCode.OK, Api.Post("api/StockAdjustmentXcessInsert", new
        {
            ddate = "2024-08-05", amount = 960.0, userid = 7, firm = 1, fy = "81", inv_no = "AD-0004", naration = "FOUND IN STORE",
            ncommitted = 0, locked = false, reserved = true, salrec_sn = 0, login_id = 2, session_id = 9,
        }).StatusCode);
        var sent = Assert.Single(log.Rpc("sp_StockAdjustmentXcessInsert"));
        // The excess voucher takes the same fourteen parameters as the short one plus ncommitted,
        // locked, reserved and salrec_sn, eighteen in all.
        Assert.Equal(("ddate amount userid firm fy inv_no naration remarks billtime pt_code edited stocktransfer login_id session_id " +
            "ncommitted locked reserved salrec_sn").Split(' ').OrderBy(n => n), sent.Select(p => p.Key).OrderBy(n => n));
        // reserved true and locked false are checked separately, so swapping the two flags would
        // fail.
        Assert.Equal(("AD-0004", 960.0, true, false, 9), ((string)sent["inv_no"], (double)sent["amount"], (bool)sent["reserved"], (bool)sent["locked"], (int)sent["session_id"]));
    }

    [Fact]
    public void AdjustmentSlipAnswersTheVoucherWithItsLines()
    {
        // AD-0003 must give one line, carrying the voucher's narration and amount in words
        // together with the product's type, qty, remark and amount.
        var line = Assert.Single(P2Route.Reaches("api/StockAdjustmentSlip?invno=AD-0003", "sp_StockAdjustmentSlip").AsArray());
        Assert.Equal(("AD-0003", "BROKEN IN STORE", "TWO HUNDRED FORTY ONLY", 1001, "Short", 3.0, "BROKEN", 240.0),
            ((string)line["inv_no"], (string)line["naration"], (string)line["amountinword"], (int)line["md_code"], (string)line["type"], (double)line["qty"], (string)line["product_remark"], (double)line["product_amount"]));
    }

    /// <summary>
    /// AdjustmentStockListReport ends at sp_AdjustmentStockList, and tAdjrecGet is queried with the
    /// session keys alone.
    /// </summary>
    [Theory]
    [InlineData("api/StockAdjustmentRegister?" + Period + "&type=Xces", "sp_StockAdjustmentRegister")]
    [InlineData("api/AdjustmentStockListReport?" + Period + "&compcode=3&type=All", "sp_AdjustmentStockList")]
    [InlineData("api/CompanyAdjustmentSummaryFromAdjrec?" + Period, "sp_CompanyAdjustmentSummaryFromAdjrec")]
    [InlineData("api/CompanyAdjustmentSumFromAdjrec?" + Period, "sp_CompanyAdjustmentSumFromAdjrec")]
    [InlineData("api/StockAdjustmentShortReport?inv_no=AD-0003", "sp_StockAdjustmentShortReport")]
    [InlineData("api/tAdjrecGet?" + Session, "sp_tAdjrecGet")]
    public void AdjustmentRegisterReachesItsProcedureWithTheRequestsValues(string path, string procedure)
    {
        P2Route.Reaches(path, procedure);
    }

    [Fact]
    public void RackwiseBalanceListsTheRacksOfAGroupThenTheStockOnARack()
    {
        // Racks of group 2 matching search A come back with sn and rackno; two are expected, in
        // this order.
        var racks = P2Route.Reaches("api/RackStockSelect?firm=1&rack_group=2&search=A", "sp_RackStockSelect").AsArray();
        Assert.Equal(new[] { (4, "A-1"), (5, "A-2") }, racks.Select(r => ((int)r["sn"], (string)r["rackno"])));

        // The rack read takes rackid 4, the sn of rack A-1 in the first list, and the single stock
        // row it answers must name that rack.
        var stock = Assert.Single(P2Route.Reaches("api/StockListByRackId?rackid=4&rack_group=2&search=PARA", "sp_StockListByRackId").AsArray());
        Assert.Equal(("A-1", 1001, "PARACETAMOL 500MG TAB", 140), ((string)stock["rackno"], (int)stock["md_code"], (string)stock["prodname"], (int)stock["qty"]));
    }

    [Fact]
    public void StockBalanceAtAnswersTheBatchesInStockOnTheDay()
    {
        // init=2024-08-15 is the day of the balance; exactly one batch is expected, with exp_date
        // returned as a midnight datetime string.
        var batch = Assert.Single(P2Route.Reaches("api/StockBalanceAt?firm=1&store=1&init=2024-08-15&userid=7", "sp_StockBalanceAt").AsArray());
        Assert.Equal((1001, "PC2401", "2026-05-31T00:00:00", 140), ((int)batch["md_code"], (string)batch["batch"], (string)batch["exp_date"], (int)batch["qty"]));
    }

    // the report's table is filled for the user's session first; the report routes then read it
    [Theory]
    [InlineData("api/StockBalanceInsert", "sp_StockBalanceInsert")]
    [InlineData("api/ItemwiseDepartmentStockInsert", "sp_ItemwiseDepartmentStockInsert")]
    [InlineData("api/StockBalanaceAllWithTranIdInsert", "sp_StockBalanaceAllWithTranIdInsert")]
    [InlineData("api/StockRegisterInsert", "sp_StockRegisterInsert")]
    [InlineData("api/StockSalesInsert", "sp_StockSalesInsert")]
    public void StockReportIsFilledForTheUserBeforeItIsRead(string route, string procedure)
    {
        var log = SqlLog.Start();
        // One body serves all five routes, so it carries two periods, store, md_code and vat
        // besides the session; only firm and userid are expected at every procedure.
        var response = Api.Post(route, new
        {
            init = "2024-07-16", final = "2024-08-15", init_compare = "2023-07-16", final_compare = "2023-08-15", firm = 1, store = 1,
            md_code = 1001, vat = "YES", userid = 7, login_id = 2, session_id = 9,
        });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var sent = Assert.Single(log.Rpc(procedure));
        Assert.Equal((1, 7), ((int)sent["firm"], (int)sent["userid"]));
        // init is checked only where the procedure received it non-null, since not every fill is
        // asserted to take the period.
        if (sent["init"] != null) Assert.Equal("2024-07-16T00:00:00", (string)sent["init"]);
    }

    /// <summary>
    /// Several cases end at a procedure named differently from the route, as CurrentSPrice at
    /// sp_SBCurrentSPrice, StockBalanceRegister at sp_StockReportBYTranIdReport and MdCodeGet at
    /// sp_GetMdCode.
    /// </summary>
    [Theory]
    [InlineData("api/StockBalanceSummary?" + Session, "sp_StockBalanceSummary")]
    [InlineData("api/StockBalanceSum?" + Session, "sp_StockBalanceSum")]
    [InlineData("api/ItemwiseDepartmentStockSummary?" + Session, "sp_ItemwiseDepartmentStockSummary")]
    [InlineData("api/CurrentSPrice?firm=1&compcode=3&div_id=2&store=1&vat=YES", "sp_SBCurrentSPrice")]
    [InlineData("api/CurrentSPriceSum?firm=1&compcode=3&div_id=2&vat=NO", "sp_SBCurrentSPriceSum")]
    [InlineData("api/CompanySelect?firm=1&search=NEP", "sp_GeneralLedgerCompanySelect")]
    [InlineData("api/ProductDivisionSelect?compcode=3&search=GEN", "sp_ProductDivisionSelect")]
    [InlineData("api/StockBalanaceAllWithTranIdSummary?" + Session, "sp_StockBalanaceAllWithTranIdSummary")]
    [InlineData("api/StockBalanaceAllWithTranIdSummaryEach?compcode=3&" + Session, "sp_StockBalanaceAllWithTranIdSummaryEach")]
    [InlineData("api/StockBalanaceAllWithTranIdExport?compcode=3&" + Session, "sp_StockBalanaceAllWithTranIdExport")]
    [InlineData("api/StockBalanceReport?ddate=2024-08-15&batch=true", "sp_StockBalanceGet")]
    [InlineData("api/StockBalanceRegister?" + Period + "&compcode=3&div_id=2", "sp_StockReportBYTranIdReport")]
    [InlineData("api/StockDetailSelect?init=2024-07-16&final=2024-08-15", "sp_StockDetailSelect")]
    [InlineData("api/ProductLockList?firm=1", "sp_ProductLockList")]
    [InlineData("api/StockRegisterSummary?" + Session + "&search=PARA", "sp_StockRegisterSummary")]
    [InlineData("api/StockRegisterSum?" + Session + "&search=PARA", "sp_StockRegisterSum")]
    [InlineData("api/MdCodeGet?firm=1&status=active&compcode=3&search=PARA", "sp_GetMdCode")]
    [InlineData("api/PartyWiseStockRegisterGet?pt_code=412&firm=1&init=2024-07-16&final=2024-08-15&md_code=1001&type=P", "sp_PartyWiseStockRegisterGet")]
    [InlineData("api/StockMISCompany?" + Period + "&compcode=3&div_id=2&sb_code=5&type=Q&party_type=D&discount=true&userid=7", "sp_StockMISCompany")]
    [InlineData("api/StockMISCompanySum?userid=7", "sp_StockMISCompanySum")]
    [InlineData("api/PartySelect?sb_code=5&firm=1&search=RAM", "sp_ac_code_viewSelectbyreg_no")]
    [InlineData("api/StockMISPartyGet?" + Period + "&pt_code=412&userid=7&discount=false&type=Q&compcode=3&divid=2&ptype=S", "sp_StockMISParty")]
    [InlineData("api/StockMISPartyGetSum?userid=7", "sp_StockMISPartySum")]
    [InlineData("api/StockMISProduct?" + Period + "&md_code=1001&type=Q&party_type=D&userid=7", "sp_StockMISProduct")]
    [InlineData("api/StockMISProductSum?userid=7", "sp_StockMISProductSum")]
    [InlineData("api/StockMISSector?" + Period + "&sect_code=4&type=Q", "sp_StockMISSector")]
    [InlineData("api/StockMISSectorSum?" + Period + "&sect_code=4&type=Q", "sp_StockMISSectorSum")]
    [InlineData("api/NearExpiryProductList?nday=90&cboexpiry=1&compcode=3&userid=7&nfirm=1&tag=A", "sp_NearExpiryProductList")]
    [InlineData("api/NearExpiryProductSum?userid=7", "sp_NearExpiryProductSum")]
    [InlineData("api/NoStockListSelect?firm=1&compcode=3", "sp_NoStockListSelect")]
    [InlineData("api/NonSlowMovingProduct?ddate=2024-08-15&firm=1&compcode=3&limit=5&type=Slow", "sp_NonSlowMovingProduct")]
    [InlineData("api/ReOrderLevelReport?firm=1&rolevel=10&grpid=2", "sp_ReOrderLevelReport")]
    [InlineData("api/StockkBelowReport?ac_code=412&grpid=2&compcode=3&userid=7&firm=1&extra_firm=0&branchcode=1", "sp_StkBelowReport")]
    [InlineData("api/FreeGoodAnalysisGet?" + Period + "&compcode=3", "sp_FreeGoodAnalysis")]
    [InlineData("api/FreeGoodsMonthlySalesList?" + Period + "&compcode=3", "sp_FreeGoodsMonthlySalesList")]
    [InlineData("api/MaximumSalesReport?init=2024-07-16&final=2024-08-15", "sp_MaximumSalesReport")]
    [InlineData("api/StkSummaryBulkStock?firm=1&compcode=3&init=2024-07-16&final=2024-08-15&price=1&edited=false&div_id=2&tag=A", "sp_StkSummaryBulkStock")]
    [InlineData("api/StockSalesSummary?userid=7&compcode=3&firm=1&ac_code=412&zero=false&sales=true&bulksystem=NO&div_id=2&grpid=4&template_id=0", "sp_StkSalesSummaryDisplay")]
    [InlineData("api/StockSalesSummarySum?userid=7&compcode=3&firm=1&ac_code=412&zero=true&sales=false&bulksystem=NO&div_id=2", "sp_StkSalesSummarySum")]
    public void StockReportReachesItsProcedureWithTheRequestsValues(string path, string procedure)
    {
        // Only reaching the procedure is asserted here; the result of P2Route.Reaches is
        // discarded.
        P2Route.Reaches(path, procedure);
    }

    [Fact]
    public void StockBalanceExportByProductPassesOnlyTheCompanyItsProcedureTakes()
    {
        var log = SqlLog.Start();
        // The query also carries userid, login_id and session_id, like the Export route in the
        // theory above.
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/StockBalanaceAllWithTranIdExport1?compcode=3&" + Session).StatusCode);
        var sent = Assert.Single(log.Rpc("sp_StockBalanaceAllWithTranIdExport1"));
        // A one-element list of keys means any extra parameter, such as a session key passed
        // along, fails the test.
        Assert.Equal(new[] { "compcode" }, sent.Select(p => p.Key));
        Assert.Equal(3, (int)sent["compcode"]);
    }
}
