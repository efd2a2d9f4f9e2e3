using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P2: the install of the pharmacy's tables and procedures (ModifyStructure).</summary>
public class P2InstallTests
{
    // api/ModifyStructure/Pharmacy/* and api/ModifyStructure/Purchase* are served by
    // PharmacyModifyController, which also installs P1's and P3's procedures
    [Fact(Skip = "PharmacyModifyController stays out of the build until P1's and P3's install classes are in (src/belmedor.api.csproj)")]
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
            Assert.Contains(batches, b => b.Contains("drop proc " + procedure + " "));
            Assert.Contains(batches, b => Regex.IsMatch(b, @"create\s+proc\s+" + procedure + @"\s", RegexOptions.IgnoreCase));
            Assert.Contains(batches, b => b.Contains("insert into modifyStructureHistory") && b.Contains("'" + procedure + "', 1,"));
        }
    }
}
