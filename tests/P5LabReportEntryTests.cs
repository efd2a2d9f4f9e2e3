/*
 * Covers the lab result entry flow: refreshing the temporary entry tables, reading entry rows,
 * saving and verifying, writing results, remarks and footnotes, and listing templates, users and
 * tests of a report. Most tests compare the exact order of the logged procedure calls, leaving out
 * sp_config reads. So adding a step or moving one changes the expected list.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Lab report entry (Controllers/Lab: LabReportEntry, LabReportEntryRefresh, LabReportEntrySetup,
/// LabReportEntryVerify, TempLabReportEntrySelect, LabRemarksFootnoteUpdate, LabReportTemplate,
/// LabReportTest). LABCTRLUSER has no row, so the entry takes its branch for "not YES".
/// </summary>
public class P5LabReportEntryTests
{
    [Theory]
    [InlineData(0, "sp_OpdbilltoTempTable", "sp_Temp_labreportEntryInsertNew")]
    [InlineData(1, "sp_OpdbilltoTempTableBySampleDate", "sp_Temp_labreportEntryInsertNewBySampleDate")]
    public void EntryRefreshFillsTheTemporaryTablesByBillOrSampleDate(int types, string bills, string entries)
    {
        var log = SqlLog.Start();
        // types 0 fills the tables by bill and types 1 by sample date. grpid and servid are
        // checked on the second procedure.
        Api.Post("api/LabReportEntryRefreshqry1", new { types, init = "2024-05-01", final = "2024-05-02", userid = 4, grpid = 2, servid = 1005 });
        // The log must hold exactly the bills procedure and then the entries procedure, in that
        // order.
        Assert.Equal(new[] { bills, entries }, log.Calls().Select(c => (string)c["rpc"]));
        // [0] is the first entries call, which carries the group, the service and the start of the
        // range.
        var entry = log.Rpc(entries)[0];
        Assert.Equal((2, 1005, "2024-05-01T00:00:00"), ((int)entry["grpid"], (int)entry["servid"], (string)entry["init"]));
    }

    [Fact]
    public void EntryRowsOfAnInvoiceComeBackAsTheyAreRead()
    {
        // Rows come wrapped in a data property. The same invoice under group 3 gives an empty
        // array.
        var row = Assert.Single(Api.Get("api/OpdrecLabSelectById?inv_no=P5-S1&grpid=2&servid=1005").Json()["data"].AsArray());
        // sample_no comes back as text and done as a bool.
        Assert.Equal(("CBC", "57", true, "ADMIN"), ((string)row["servname"], (string)row["sample_no"], (bool)row["done"], (string)row["verify_username"]));
        Assert.Empty(Api.Get("api/OpdrecLabSelectById?inv_no=P5-S1&grpid=3&servid=1005").Json()["data"].AsArray());
    }

    [Theory]
    [InlineData(true, new[] { "sp_OPDRecResultIdUpdate1New", "sp_OpdbillPathologistUpdate", "sp_opdrecPathologistUpdate1", "sp_opdrecDoneAllUpdateById" })]
    [InlineData(false, new[] { "sp_OPDRecResultIdUpdate1New", "sp_opdrecDoneAllUpdateById" })]
    public void SaveSignsTheTechnicianOnlyWhenVerified(bool verify, string[] procedures)
    {
        var log = SqlLog.Start();
        // With verify true, two pathologist updates run between the result update and the done-all
        // update.
        Api.Post("api/LabReportEntrySetup/LabEntrySave", new { grpid = 2, inv_no = "C2081", userid = 4, verify });
        // sp_config calls are dropped so that only the order of the workflow procedures is
        // compared.
        Assert.Equal(procedures, log.Calls().Select(c => (string)c["rpc"]).Where(p => p != "sp_config"));
        // When verifying, the pathologist update writes the TECHNICIAN field.
        if (verify) Assert.Equal("TECHNICIAN", (string)log.Rpc("sp_OpdbillPathologistUpdate")[0]["fieldname"]);
    }

    [Theory]
    [InlineData("api/LabReportEntrySetup/LabEntryVerify", true, 1)]
    [InlineData("api/LabReportEntrySetup/LabEntryVerify", false, 0)]
    [InlineData("api/LabReportEntryVerify/All", false, 1)]
    public void VerifyMarksAllTestsOfTheInvoiceDone(string path, bool verify, int calls)
    {
        var log = SqlLog.Start();
        // The same body goes to each route. LabEntryVerify marks the invoice done only when verify
        // is true, while the All route marks it done even with verify false.
        Api.Post(path, new { inv_no = "C2081", userid = 4, grpid = 2, verify });
        var done = log.Rpc("sp_opdrecDoneAllUpdateByIdNew");
        Assert.Equal(calls, done.Count);
        // Assert.All passes on an empty list, so the verify-false case is checked by the count
        // alone.
        Assert.All(done, d => Assert.Equal(("C2081", 4), ((string)d["inv_no"], (int)d["userid"])));
    }

    [Fact]
    public void ResultEntryWithoutControlUserWritesTheResultThreeWays()
    {
        var log = SqlLog.Start();
        // The result is posted as the text 13.5, and flag, sn, result_id and servid locate the
        // result row.
        Api.Post("api/LabReportEntrySetup/TestReqQueryUpdate", new { result = "13.5", inv_no = "C2081", flag = "H", sn = 2, result_id = 7, servid = 1005, fieldname = "RESULT", userid = 4 });
        Assert.Equal(new[] { "sp_TestReqQueryUpdate", "sp_TestReqQueryUpdateNew", "sp_TestReqQueryUpdate1New" },
            log.Calls().Select(c => (string)c["rpc"]).Where(p => p != "sp_config"));
        var last = log.Rpc("sp_TestReqQueryUpdate1New")[0];
        // The last procedure receives retr as 0 and the result unchanged as text.
        Assert.Equal(("13.5", 0, 4), ((string)last["result"], (int)last["retr"], (int)last["userid"]));
    }

    [Fact]
    public void TemporaryEntriesAreFilledForTheUsersPeriodAndGroup()
    {
        var log = SqlLog.Start();
        // This route takes its ids as strings, and they reach the procedure as strings too.
        Api.Post("api/TempLabReportEntryPost/", new { init = "2024-05-01", final = "2024-05-02", userid = "4", grpid = "2" });
        var insert = Assert.Single(log.Rpc("sp_Temp_labreportEntryInsert"));
        Assert.Equal(("2024-05-01", "4", "2"), ((string)insert["init"], (string)insert["userid"], (string)insert["grpid"]));
    }

    [Theory]
    [InlineData("OPDREC", "sp_OpdrecTestNoteUpdate")]
    [InlineData("TESTREQ", "sp_TestReqRemarksUpdate")]
    [InlineData("TESTREQ1", "sp_TestReqRemarksUpdate")]
    [InlineData("OPDBILL", "sp_OpdbillFootNoteUpdate")]
    [InlineData("OTHER", null)]
    public void RemarksAndFootnotesGoToTheTableNamed(string tablename, string procedure)
    {
        var log = SqlLog.Start();
        // tablename alone picks the procedure, and the other fields are sent whatever the table.
        Api.Post("api/LabRemarksFootnoteUpdate/", new { tablename, inv_no = "C2081", servid = 1005, testnote = "fasting", sn = 2, remarks = "repeat", fieldname = "REMARKS", footer = "end" });
        var calls = log.Calls();
        // An unknown table name makes no database call at all, so the log stays empty.
        if (procedure == null) { Assert.Empty(calls); return; }
        var call = Assert.Single(calls);
        // TESTREQ and TESTREQ1 both lead to the remarks procedure.
        Assert.Equal(procedure, (string)call["rpc"]);
        Assert.Equal("C2081", (string)call["params"]["inv_no"]);
    }

    [Fact]
    public void TemplatesAreListedAndSaved()
    {
        Assert.Contains(Api.Get("api/LabReportTemplate").Json().AsArray(), t => (int)t["sn"] == 5 && (string)t["template_name"] == "LIPID" && (string)t["template"] == "<p>lipid</p>");
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/LabReportTemplate", new { sn = 5, template_name = "LIPID", template = "<p>lipid</p>" }).StatusCode);
        var p = Assert.Single(log.Rpc("sp_ReportTemplateInsertUpdate"));
        // The keys are sorted before the comparison, so exactly these three parameters must be
        // sent, in any order.
        Assert.Equal(new[] { "sn", "template", "template_name" }, p.Select(k => k.Key).OrderBy(k => k));
        Assert.Equal("LIPID", (string)p["template_name"]);
        Assert.Equal("<p>lipid</p>", (string)p["template"]);
    }

    [Fact]
    public void UserAndTestListsOfAReport()
    {
        // The report's user list has one row, carrying the user, the registration number and the
        // group id.
        var users = Assert.Single(Api.Get("api/LabReportTest/LabReportUserListGroup?inv_no=P5-S1").Json().AsArray());
        Assert.Equal(("TECHNICIAN ONE", "N-11", 2), ((string)users["username1"], (string)users["nmcno1"], (int)users["grpid"]));

        var log = SqlLog.Start();
        // The flags in the query string reach sp_TestReq as bools.
        Api.Get("api/LabReportTest/TestReq?inv_no=C2081&contact=9800000005&userid=4&selected=true&done=false&grouping=true");
        var call = Assert.Single(log.Rpc("sp_TestReq"));
        Assert.Equal(("9800000005", true, false), ((string)call["contact"], (bool)call["selected"], (bool)call["done"]));
    }
}
