using Xunit;

namespace Backend.Tests;

/// <summary>Part P3, price calculation: the cost price and the purchase totals that api/CostPriceCalculate and api/PurchCalculation* compute.</summary>
public class P3PriceTests
{
    private static string CostPriceQuery(string gVersion = "NORMAL", string version = "WHOLESALE", int cc_charge = 0, double qty = 10, double free = 2,
        double i_price = 100, double wsunit = 1, double discamt = 0, double excise = 0, double cc = 5, double trade_pc = 10, double ic_price = 0,
        double sales_cc = 0, double s_price = 0, double gXCHNGRT = 1, bool NC_BILL = false, bool NcTrade = false, bool ccFreeExclude = false, bool tradepcCalculate = true) =>
        $"api/CostPriceCalculate?tradepcCalculate={tradepcCalculate}&qty={qty}&free={free}&gVersion={gVersion}&GSTOCKISTVERSION=false&SuperStock=false" +
        $"&cc_charge={cc_charge}&i_price={i_price}&wsunit={wsunit}&discamt={discamt}&scheme=0&excise={excise}&version={version}&NC_BILL={NC_BILL}" +
        $"&gXCHNGRT={gXCHNGRT}&cc={cc}&stockistcc=0&trade_pc={trade_pc}&ic_price={ic_price}&sales_cc={sales_cc}&s_price={s_price}&NcTrade={NcTrade}" +
        $"&ccFreeExclude={ccFreeExclude}&gVATABLE=YES&vat=13";

    [Fact]
    public void CostPriceSpreadsTheCcOfTheFreeGoodsOverAllUnitsAndSellsAtTheTradePrice()
    {
        // 10 + 2 free at 100, cc 5%: (10 * 100 + 2 * 100 * 5%) / 12 = 84.17; trade price 100 + 10% = 110
        var answer = Api.Get(CostPriceQuery()).Json();
        Assert.Equal(1010.0 / 12, (double)answer["unit_trade_price"], 6);
        Assert.Equal(110.0, (double)answer["s_price"], 6);
    }

    [Theory]
    // cc included in the price: 100 * 10 / 12 + 100 * 5% = 88.33
    [InlineData("NORMAL", "WHOLESALE", 1, 10, 2, 100, 1, 0, 0, 5, 10, 0, 0, 0, 1, false, false, false, 88.333333, 110)]
    // SUPER: no cc, the exchange rate applies and excise is left out; the sales price stays as given
    [InlineData("SUPER", "WHOLESALE", 0, 10, 2, 100, 1, 0, 2, 5, 10, 0, 0, 7, 1.6, false, false, false, 133.333333, 7)]
    // RETAIL without cc: (100 - 5 discount) per 10 in a pack, plus excise 0.5; the sales price stays as given
    [InlineData("NORMAL", "RETAIL", 0, 10, 0, 100, 10, 5, 0.5, 0, 0, 0, 0, 15, 1, false, false, false, 10.0, 15)]
    // cc of the free goods excluded: 2 * (110 - 110 / 1.1) = 20 on top of 10 * 110, over 12; sales price the given trade price 121
    [InlineData("NORMAL", "WHOLESALE", 0, 10, 2, 110, 1, 0, 0, 10, 0, 121, 0, 0, 1, false, false, true, 93.333333, 121)]
    // no-charge bill with trade: sales price 110 + 10% sales cc per 10 in a pack
    [InlineData("NORMAL", "WHOLESALE", 0, 10, 0, 100, 10, 0, 0, 5, 0, 110, 10, 0, 1, true, true, false, 10.0, 12.1)]
    public void CostPriceFollowsTheVersionAndTheCcRules(string gVersion, string version, int cc_charge, double qty, double free, double i_price, double wsunit,
        double discamt, double excise, double cc, double trade_pc, double ic_price, double sales_cc, double s_price, double gXCHNGRT, bool NC_BILL, bool NcTrade,
        bool ccFreeExclude, double unit_trade_price, double expected_s_price)
    {
        var answer = Api.Get(CostPriceQuery(gVersion, version, cc_charge, qty, free, i_price, wsunit, discamt, excise, cc, trade_pc, ic_price, sales_cc,
            s_price, gXCHNGRT, NC_BILL, NcTrade, ccFreeExclude, tradepcCalculate: !NC_BILL)).Json();
        Assert.Equal(unit_trade_price, (double)answer["unit_trade_price"], 5);
        Assert.Equal(expected_s_price, (double)answer["s_price"], 5);
    }

    [Fact]
    public void PurchaseNetAmountAddsTheChargesAndTakesOffTheDeductions()
    {
        var answer = Api.Get("api/PurchCalculation/calculate?amount=1000&discount=50&excise=10&vat=120&vatadjust=1&cc_charge=20&cc_free=5&rd=15" +
            "&freight=30&scheme=8&extra=2&free_vat=3&adjust=0.5&gXCHNGRT=1.6").Json();
        Assert.Equal(1000 - 50 + 10 + 120 + 1 + 20 + 5 - 15 + 30 - 8 - 2 + 3, (decimal)answer["netamt"]);
        Assert.Equal(1114.5m, (decimal)answer["bill_amt"]);
        Assert.Equal(1114.5m * 1.6m, (decimal)answer["bill_amtrs"]);
    }

    [Theory]
    [InlineData(1, "SUPER", false, "sum(( (I_PRICE+excise)*qty)*(CC1)/100) as cc_charge")]
    [InlineData(0, "SUPER", false, "SUM( FREE *(  I_PRICE - ( I_PRICE / ( (100+CC1)/100 ) ) ) ) AS ccfree")]
    [InlineData(0, "NORMAL", true, "SUM( FREE *(  I_PRICE - ( I_PRICE / ( (100+CC1)/100 ) ) ) ) AS ccfree")]
    [InlineData(0, "NORMAL", false, "sum( (i_price*free) * ( cc1/100 )  ) as ccfree")]
    public void PurchaseTotalsTakeTheCcAsTheVersionSays(int cc_charge_IncExc, string gVersion, bool ccFreeExclude, string ccSql)
    {
        var log = SqlLog.Start();
        Api.Get($"api/PurchCalculation?gVersion={gVersion}&cc_charge_IncExc={cc_charge_IncExc}&gStockistVersion=false&ccFreeExclude={ccFreeExclude}&userid=21");
        var call = Assert.Single(log.Calls(), c => c["batch"] != null);
        Assert.Contains(ccSql, (string)call["batch"]);
        Assert.EndsWith("from tpurchdet where userid=@userid", (string)call["batch"]);
        Assert.Equal(21, (int)call["params"]["userid"]);
    }

    [Theory]
    // user 21 has lines with two discount rates: the bill discount is left out of the amount
    [InlineData(21, 7.5)]
    // user 22 has one discount rate: it is part of the amount
    [InlineData(22, 57.5)]
    public void PurchaseSumTakesTheDiscountOnlyWhenTheLinesShareOneRate(int userid, decimal amount)
    {
        var log = SqlLog.Start();
        Api.Get($"api/PurchCalculation/calculateSum?cc_charge_IncExc=0&userid={userid}&rd=10&excise=2.5&discount=50&vat_on_Free_prod=true");
        var sum = Assert.Single(log.Calls(), c => ((string)c["batch"] ?? "").StartsWith("sp_TempPurcdetSum"));
        Assert.Equal(amount, (decimal)sum["params"]["amount"]);
        Assert.Equal(userid, (int)sum["params"]["userid"]);
    }
}
