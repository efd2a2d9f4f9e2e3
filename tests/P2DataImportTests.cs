using System.Net;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Part P2: the data import of rows that another installation exports (purchases, sales,
/// returns, adjustments, receipts, credit notes, opening stock): each row goes to the table's
/// insert procedure, one call per row.
/// </summary>
public class P2DataImportTests
{
    [Fact]
    public void PurchaseImportInsertsEachRowAndAnswersTheRows()
    {
        var log = SqlLog.Start();
        var rows = new[]
        {
            new { ddate = "2024-07-18", fy = "81", inv_no = "PU-0101", pt_code = 412, amount = 12000.0, vat = 1495.0, firm = 1, salestype = "PU", cu_regdate = (string)null },
            new { ddate = "2024-07-25", fy = "81", inv_no = "PU-0108", pt_code = 415, amount = 800.0, vat = 104.0, firm = 1, salestype = "NP", cu_regdate = "2024-07-20" },
        };
        var response = Api.Post("api/PurchData/", rows);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(new[] { "PU-0101", "PU-0108" }, response.Json().AsArray().Select(r => (string)r["inv_no"]));

        var sent = log.Rpc("sp_PurchInsert");
        Assert.Equal(new[] { ("PU-0101", "2024-07-18T00:00:00", 412, 12000.0, "PU"), ("PU-0108", "2024-07-25T00:00:00", 415, 800.0, "NP") },
            sent.Select(p => ((string)p["inv_no"], (string)p["ddate"], (int)p["pt_code"], (double)p["amount"], (string)p["salestype"])));
        // a column the exported row leaves empty reaches the procedure as NULL, not as a default value
        Assert.Equal(new[] { null, "2024-07-20T00:00:00" }, sent.Select(p => (string)p["cu_regdate"]));
        Assert.All(sent, p => Assert.Null(p["discount"]));
    }

    // each table's procedure gets every column of the table's row type, the row's values and NULL for the rest
    [Theory]
    [InlineData("api/AdjBookData/", "sp_adjbookInsert", 11)]
    [InlineData("api/AdjrecData/", "sp_adjrecInsert", 36)]
    [InlineData("api/CrNoteBookData/", "sp_crnoteInsert", 67)]
    [InlineData("api/PretDetData/", "sp_pretdetInsert", 40)]
    [InlineData("api/PurcdetData/", "sp_purcdetInsert", 66)]
    [InlineData("api/PurretuData/", "sp_purretuInsert", 64)]
    [InlineData("api/SalesData/", "sp_salesinsert", 123)]
    [InlineData("api/SalrecData/", "sp_salrecinsert", 47)]
    [InlineData("api/SalretuData/", "sp_salretuInsert", 40)]
    [InlineData("api/StopenData/", "sp_StopenInsert", 27)]
    public void ImportPassesEachRowWithAllTheColumnsOfItsTable(string route, string procedure, int columns)
    {
        var log = SqlLog.Start();
        var response = Api.Post(route, new[] { new { ddate = "2024-08-05", firm = 1 }, new { ddate = "2024-08-06", firm = 2 } });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var sent = log.Rpc(procedure);
        Assert.Equal(new[] { ("2024-08-05T00:00:00", 1), ("2024-08-06T00:00:00", 2) }, sent.Select(p => ((string)p["ddate"], (int)p["firm"])));
        Assert.All(sent, p => Assert.Equal(columns, p.Count));
        Assert.All(sent.SelectMany(p => p).Where(c => c.Key != "ddate" && c.Key != "firm"), c => Assert.Null(c.Value));
    }

    [Fact]
    public void ImportOfNoRowsCallsNothing()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/SalesData/", Array.Empty<object>()).StatusCode);
        Assert.Empty(log.Calls());
    }
}
