/*
 * Checks a mixed set of shared API functions by calling each route and inspecting either its
 * answer or the parameters SqlLog recorded for its procedure. Some tests rebuild the expected
 * result on their own: the report code hash, the JPEG start bytes of an image, and a file written
 * to disk and read back through the API. The maxNum tests pin down how table, field and filter
 * text become a parameterised batch, and that rejected input runs no batch.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Backend.Tests;

public class P9FunctionsTests
{
    [Fact]
    public void ReportCodeHashesTheFirmAddressUserReportAndDay()
    {
        var code = (string)Api.Post("api/ReportCode", new { userid = 3, username = "RAM", reportname = "SALES" }).Json()["code"];
        // The hashed text is the firm name, username, userid and report name separated by spaces,
        // followed by today's date as yyyy/MM/dd and then the salt with no separator. The code is
        // the base64 of the text's SHA-256 hash.
        string text = "KATHMANDU SAMPLE HOSPITAL PVT. LTD. RAM 3 SALES " + DateTime.Now.ToString("yyyy/MM/dd") + "belmedor-local-salt";
        Assert.Equal(Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(text))), code);
    }

    [Fact]
    public void StaffTimesReadTodaysLogins()
    {
        var log = SqlLog.Start();
        Api.Get("api/StaffTimes");
        // workingDate is parsed with the invariant culture and must equal today at midnight.
        Assert.Equal(DateTime.Today, DateTime.Parse((string)Assert.Single(log.Rpc("sp_StaffLoginByDate"))["workingDate"], System.Globalization.CultureInfo.InvariantCulture));
    }

    [Theory]
    [InlineData("picturefromtext")]
    [InlineData("hostedimagefile")]
    public void ValuesAnswersAJpegPicture(string type)
    {
        var bytes = Convert.FromBase64String((string)Api.Get("api/values?type=" + type).Json());
        // Both image types must begin with FF D8, the JPEG start-of-image marker.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes.Take(2));
    }

    [Fact]
    public void AttendanceCatalogueSavesAnEmployee()
    {
        var log = SqlLog.Start();
        Api.Post("api/CategoryInsert", new { emptype_id = 2, emptype = "NURSE" });
        // The employee's emptype is the category id 2, sent as an integer, not the name NURSE.
        Api.Post("api/EmployeeInsert", new { emp_code = 15, emptype = 2, employee = "GITA", sex = "F", joindate = "2024-01-01", valid_date = "2025-01-01", volunteer_date = "2024-01-01", permanent_date = "2024-06-01" });
        Assert.Equal("NURSE", (string)Assert.Single(log.Rpc("sp_CategoryInsert"))["emptype"]);
        var p = Assert.Single(log.Rpc("sp_EmployeeInsert"));
        Assert.Equal("GITA", (string)p["employee"]);
        Assert.Equal(2, (int)p["emptype"]);
    }

    [Fact]
    public void MemberInsertSendsEveryParameterAndAnswersTheNewMember()
    {
        var log = SqlLog.Start();
        var member = Assert.Single(Api.Post("api/MemberInsert", new { pname = "SITA DEVI", address = "POKHARA", telephone = "9800000001", member = false }).Json().AsArray());
        var p = Assert.Single(log.Rpc("sp_Member_Insert"));
        // The procedure receives all 52 of its parameters even though only four fields were
        // posted. The answer is a one-element array holding the new member.
        Assert.Equal(52, p.Count);
        Assert.Equal("SITA DEVI", (string)member["pname"]);
    }

    [Fact]
    public void MemberSearchPassesThePage()
    {
        var log = SqlLog.Start();
        Api.Get("api/MemberSearchAll?search=SITA&pagenumber=3&pagesize=20");
        var p = Assert.Single(log.Rpc("sp_memberSearchall"));
        Assert.Equal("SITA", (string)p["search"]);
        // pagenumber and pagesize arrive as integers.
        Assert.Equal(3, (int)p["pagenumber"]);
        Assert.Equal(20, (int)p["pagesize"]);
    }

    [Fact]
    public void SharedFunctionsReachTheirProcedures()
    {
        var log = SqlLog.Start();
        Api.Get("api/GetNewBarcode?fieldName=barcode&tableName=product");
        Api.Post("api/ErrorLogInsert", new { status_code = 500, status_text = "Server Error", url = "/x", ddate = "2024-01-02" });
        Assert.Equal("product", (string)Assert.Single(log.Rpc("sp_GetNewBarcode"))["tableName"]);
        Assert.Equal(500, (int)Assert.Single(log.Rpc("sp_ErrorLogInsert"))["status_code"]);
    }

    [Theory]
    [InlineData("member", "hospid", HttpStatusCode.OK)]
    [InlineData("member;drop", "hospid", HttpStatusCode.BadRequest)]
    public void MaxNumTakesOnlyIdentifiers(string table, string field, HttpStatusCode status)
    {
        var log = SqlLog.Start();
        Assert.Equal(status, Api.Get($"api/maxNum?tablename={Uri.EscapeDataString(table)}&fieldname={field}").StatusCode);
        // A valid table and field produce exactly this batch, with two spaces after select. A
        // table name containing a semicolon gets 400 and runs no batch.
        Assert.Equal(status == HttpStatusCode.OK ? 1 : 0, log.Batches().Count(b => b == "select  max(hospid)+1 as newcode from member"));
    }

    [Theory]
    [InlineData("firm=1 and name like 'A''s'", HttpStatusCode.OK)]
    [InlineData("firm=1; delete from member", HttpStatusCode.BadRequest)]
    public void MaxNumSendsTheFilterValuesAsParameters(string where, HttpStatusCode status)
    {
        var log = SqlLog.Start();
        Assert.Equal(status, Api.Get($"api/maxNum?tablename=member&fieldname=hospid&where={Uri.EscapeDataString(where)}").StatusCode);
        // Each filter value becomes a numbered parameter, @w0 then @w1, so the quoted A''s is not
        // sent as SQL text. A second statement after a semicolon is refused with 400, and nothing
        // runs.
        Assert.Equal(status == HttpStatusCode.OK ? new[] { "select  max(hospid)+1 as newcode from member where firm = @w0 and name like @w1" } : new string[0], log.Batches());
    }

    [Fact]
    public void DateFunctionsConvertThroughTheirProcedures()
    {
        var log = SqlLog.Start();
        // ad2bs answers an array of one row, and 2024-04-13 is expected to come back as
        // 2081-01-01.
        var converted = Assert.Single(Api.Get("api/ad2bs/?ad_date=2024-04-13").Json().AsArray());
        Api.Get("api/Year2DOB?year=30&month=2&day=1&date=2024-04-13");
        Assert.Equal("2081-01-01", (string)converted["bs_date"]);
        var p = Assert.Single(log.Rpc("sp_year2dob"));
        Assert.Equal(30, (int)p["year"]);
        Assert.Equal(2, (int)p["month"]);
    }

    [Fact]
    public void GetIPAnswersTheCallersAddress()
    {
        // The test calls from the same machine, so the caller's address is the loopback 127.0.0.1.
        Assert.Equal("127.0.0.1", (string)Api.Get("api/GetIP").Json());
    }

    [Fact]
    public void Ebook1AnswersThePrescriptionFileOfAnInvoice()
    {
        Directory.CreateDirectory("/tmp/belmedor/labreport");
        // The file is named after the invoice in the route, and it is served back byte for byte
        // under the download name Prescription.pdf.
        File.WriteAllBytes("/tmp/belmedor/labreport/INV-77.pdf", new byte[] { 1, 2, 3 });
        var response = Api.Get("Ebook1/GetBookFor/INV-77");
        Assert.Equal(new byte[] { 1, 2, 3 }, response.Content.ReadAsByteArrayAsync().Result);
        Assert.Equal("Prescription.pdf", response.Content.Headers.ContentDisposition.FileName);
    }
}
