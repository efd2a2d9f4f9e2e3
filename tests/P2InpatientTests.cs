/*
 * Checks the inpatient routes by what they send to their procedures. SqlLog.Start() captures the
 * calls and log.Rpc picks out one procedure's parameter maps. Routes that only need their
 * procedure reached are handed to P2Route.Reaches with the path and the procedure name. The
 * consumption report is filled by a POST and then read with the session held in Session.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Part P2: the inpatient pharmacy: cash receipt refund, discharge cancel, the IPD consumption
/// report and ward against item.
/// </summary>
public class P2InpatientTests
{
    /// <summary>
    /// Matches the userid, login_id and session_id posted in the consumption report fill, so the
    /// reads that follow use that same session.
    /// </summary>
    private const string Session = "userid=7&login_id=2&session_id=9";

    [Fact]
    public void CashReceiptRefundPassesEachParameterOfTheRefundProcedure()
    {
        var log = SqlLog.Start();
        var response = Api.Post("api/InPatientCashReceiptRefundInsert", new
        {
            ddate = "2024-08-10", fy = "8", r_no = "RF-0012", pt_code = 5001, amount = 1500.0, naration = "REFUND OF ADVANCE", user = 7, firm = 1,
            vr_type = "RF", ipd = true, ipdno = 3301, hospid = 20455, r_type = "Refund", ac_code = 101, ledger_posting = true,
        });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // Unlike the P1 edit checks, the names here are sorted with the default comparer, and they
        // must match the procedure's names exactly.
        var sent = Assert.Single(log.Rpc("sp_InPatientCashReceiptRefundInsert"));
        // exactly the parameters of the procedure that ModifyStructure installs
        Assert.Equal(("ddate fy r_no pt_code amount vr_no naration user firm vr_type billtime ipd ipdno hospid opd r_type discount disc_naration ac_code paid " +
            "comp_code sm_code rep_code bank_date p_type card_code ledger_posting tds insurance bank_name cheque_no paytype ssf").Split(' ').OrderBy(n => n),
            sent.Select(p => p.Key).OrderBy(n => n));
        // Values keep their types on the way: ipd true stays a boolean, ipdno 3301 and hospid
        // 20455 stay integers, and ddate becomes 2024-08-10T00:00:00.
        Assert.Equal(("RF-0012", "2024-08-10T00:00:00", 5001, 1500.0, 101, true, 3301, 20455),
            ((string)sent["r_no"], (string)sent["ddate"], (int)sent["pt_code"], (double)sent["amount"], (int)sent["ac_code"], (bool)sent["ipd"], (int)sent["ipdno"], (int)sent["hospid"]));
        // bank_date is not posted and must arrive as NULL.
        Assert.Null(sent["bank_date"]);
    }

    [Fact]
    public void DischargeCancelPassesTheDischargeNumber()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/DischargeCancel", new { dischargeno = "DS-0456" }).StatusCode);
        Assert.Equal("DS-0456", (string)Assert.Single(log.Rpc("sp_DischargeCancel"))["dischargeno"]);
    }

    [Fact]
    public void IpdConsumptionReportIsFilledForTheSessionThenRead()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/IPDConsumptionReportInsert", new
        {
            periodic = true, init = "2024-07-16", final = "2024-08-15", ipd = true, ipdno = 3301, opd = false, hospid = 20455, member = false,
            payment_mode = "CREDIT", userid = 7, login_id = 2, session_id = 9,
        }).StatusCode);
        var sent = Assert.Single(log.Rpc("sp_IPDConsumptionReportInsert"));
        // payment_mode CREDIT and ipdno 3301 pass through unchanged; opd, member, hospid and
        // login_id are posted but not checked.
        Assert.Equal((true, "2024-07-16T00:00:00", "2024-08-15T00:00:00", 3301, "CREDIT", 9),
            ((bool)sent["periodic"], (string)sent["init"], (string)sent["final"], (int)sent["ipdno"], (string)sent["payment_mode"], (int)sent["session_id"]));

        P2Route.Reaches("api/IPDConsumptionReportSummary?" + Session, "sp_IPDConsumptionReportSummary");
        P2Route.Reaches("api/IPDConsumptionReportSum?" + Session, "sp_IPDConsumptionReportSum");
    }

    [Theory]
    [InlineData("api/DrugSelect?userid=7&search=PARA", "sp_DrugSelect")]
    [InlineData("api/WardSelect?userid=7&search=GEN", "sp_WardSelect")]
    public void WardVsItemListsReachTheirProcedures(string path, string procedure)
    {
        P2Route.Reaches(path, procedure);
    }
}
