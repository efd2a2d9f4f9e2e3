/*
 * Runs ModifyStructure routes and inspects the SQL text batches SqlLog captured through
 * log.Batches(), rather than procedure calls. Each expected procedure must be dropped, created and
 * recorded in modifyStructureHistory.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P2: the install of the pharmacy's tables and procedures (ModifyStructure).</summary>
public class P2InstallTests
{
    [Fact]
    public void PurchaseReturnReportInstallDropsAndCreatesEachProcedureAndLogsIt()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/ModifyStructure/PurchaseReturnReport").StatusCode);
        var batches = log.Batches();
        var procedures = new[]
        {
            "sp_CompanywisePurchaseReturnSummary", "sp_CompanywisePurchaseReturnSum", "sp_CompanywisePurchaseReturnSummaryFromPredet",
            "sp_CompanywisePurchaseReturnSumFromPredet", "sp_PurchaseReturnRegister", "sp_PurchaseReturnRegisterSum", "sp_SupplierwisePurchaseReturnDetail",
            "sp_SupplierwisePurchaseReturnDetailSum", "sp_SupplierwisePurchaseReturnSummary", "sp_SupplierwisePurchaseReturnSum",
        };
        foreach (var procedure in procedures)
        {
            // The space after the name keeps a drop of sp_CompanywisePurchaseReturnSummary from
            // satisfying the check for sp_CompanywisePurchaseReturnSum; the \s at the end of the
            // create pattern does the same.
            Assert.Contains(batches, b => b.Contains("drop proc " + procedure + " "));
            Assert.Contains(batches, b => Regex.IsMatch(b, @"create\s+proc\s+" + procedure + @"\s", RegexOptions.IgnoreCase));
            // The quoted name followed by 1, pins the history row's status for that procedure to
            // 1.
            Assert.Contains(batches, b => b.Contains("insert into modifyStructureHistory") && b.Contains("'" + procedure + "', 1,"));
        }
    }

    // each step's history row names a form of webmenusys (its foreign key), the stock register's too
    [Fact]
    public void PharmacyInstallLogsEachProcedureAsASuccessUnderItsForm()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/ModifyStructure/Pharmacy/All").StatusCode);
        // The pattern captures the quoted procedure name, a one-digit status, and the integer just
        // before the closing " )" as the form. Batches without a history insert give no match and
        // are dropped.
        var history = log.Batches().Select(b => Regex.Match(b, @"modifyStructureHistory .* values \('(\w+)', (\d), .*,(\d+) \)"))
            .Where(m => m.Success).Select(m => (procedure: m.Groups[1].Value, status: m.Groups[2].Value, form: int.Parse(m.Groups[3].Value))).ToList();
        Assert.True(history.Count > 300);
        Assert.All(history, h => Assert.Equal(("1", true), (h.status, h.form > 0)));
        // First is used because more than one history row could name the same procedure, and only
        // the first one's form is checked.
        Assert.Equal(969, history.First(h => h.procedure == "sp_StockRegisterSum").form);
    }
}
