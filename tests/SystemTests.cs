using System.Net;
using Xunit;

namespace Backend.Tests;

public class SystemTests
{
    [Fact]
    public void ConfigValueReadsTheItemThroughSpConfig()
    {
        var log = SqlLog.Start();
        var response = Api.Get("api/System/ConfigValue/COMPANY1");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("COMPANY1", (string)Assert.Single(log.Rpc("sp_config"))["item"]);
        Assert.Equal("SAMPLE HOSPITAL PVT. LTD.", (string)response.Json()["value"]);
    }

    [Fact]
    public void TestsPostInsertsTheMasterAndEachDetailInOneTransaction()
    {
        var log = SqlLog.Start();
        var response = Api.Post("api/Tests", new { sn = 7, pname = "SITA", detail = new[] { new { detail = "first" }, new { detail = "second" } } });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // Each log entry becomes its transaction marker or, failing that, its procedure name, so
        // one list comparison pins both the order of the calls and the begin/commit around them.
        var calls = log.Calls().Select(c => (string)c["transaction"] ?? (string)c["rpc"]).ToList();
        Assert.Equal(new[] { "begin", "sp_table1insert", "sp_table2insert", "sp_table2insert", "commit" }, calls);
        Assert.Equal("SITA", (string)log.Rpc("sp_table1insert")[0]["pname"]);
        Assert.Equal(new[] { "first", "second" }, log.Rpc("sp_table2insert").Select(p => (string)p["detail"]));
        Assert.All(log.Rpc("sp_table2insert"), p => Assert.Equal(7, (int)p["sn"]));
    }

    [Theory]
    [InlineData("2.7", 3.0, 0.3)]
    [InlineData("-2.4", -2.0, 0.4)]
    public void RoundZeroRoundsAwayFromZeroAboveAHalf(string numbers, double expected, double roundvalue)
    {
        var values = Api.Get("api/RoundZero?numbers=" + numbers).Json()["values"];
        Assert.Equal(expected, (double)values["return_value"]);
        // roundvalue is the result minus the input: 3.0 − 2.7 = 0.3 and −2.0 − (−2.4) = 0.4. It is
        // compared to 2 decimals because the double subtraction isn't exact.
        Assert.Equal(roundvalue, (double)values["roundvalue"], 2);
    }

    [Fact]
    public void RoundZeroRefusesANumberThatIsNone()
    {
        Assert.Equal(HttpStatusCode.BadRequest, Api.Get("api/RoundZero?numbers=abc").StatusCode);
    }
}
