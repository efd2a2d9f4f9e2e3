/*
 * Checks the lab sample-collection routes: saving a sample with a generated or an old lab number,
 * the per-user temporary test-request list, the refresh queries, the reversal of collected samples
 * and the writing of test results. Each test sends one request and inspects which stored
 * procedures ran and with what parameters. Several tests also assert that the alternative
 * procedure did not run, so the branch the route takes is pinned down.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Sample collection and test requests (Controllers/Lab/SampleCollectionController,
/// TestReqQueryUpdateController, TestReqReportEntrySelectController). The rows file P5.json sets
/// LABNO_AUTOGEN and LABSAMPLE_NEW to YES and gives the lab number counter of fiscal year 80.
/// </summary>
public class P5SampleCollectionTests
{
    /// <summary>
    /// Builds the save body around the only two inputs that vary between tests, the lab number text
    /// and the old-lab-number flag. The invoice, fiscal-year prefix, user and sample fields stay
    /// the same across tests.
    /// </summary>
    private static object Save(string txtlabno, bool chkOldLabNo) => new
    {
        inv_no = "C2081", gFyPref = "80", txtlabno, chkOldLabNo, userid = 4,
        undostatus = false, sample_date = "2024-05-06T10:30:00", sampleno = "S-12",
    };

    [Fact]
    public void SaveWithoutLabNumberGeneratesOneAndCollectsTheSampleAsNew()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/SampleCollectionSave", Save("", false)).StatusCode);

        // The next number is the highest LabNo of fiscal year '80' plus one, or 1 when the year
        // has none yet. The year comes from gFyPref.
        Assert.Contains("select coalesce(max(LabNo),0)+1 as newcode from LabNoGenerate where fy='80'", log.Batches());
        var generated = Assert.Single(log.Rpc("sp_LabNoGenerateInsertOnly"));
        Assert.Equal("C2081", (string)generated["inv_no"]);
        Assert.Equal("57", (string)generated["labno"]); // the generated number is the one stored
        Assert.Equal("C", (string)generated["formcode"]);
        Assert.Equal(1, (int)generated["LABNO_AUTOGEN"]);
        // No old lab number is written onto the bill in this path.
        Assert.Empty(log.Rpc("sp_OpdbillLabNoUpdate"));
        var collected = Assert.Single(log.Rpc("sp_sample_collectionInsertNew"));
        Assert.Equal("80", (string)collected["fy"]);
        Assert.Equal(4, (int)collected["userid"]);
        Assert.Equal(1, (int)collected["samplereceive_user"]);
        Assert.Equal("2024-05-06T10:30:00", (string)collected["sample_dt"]);
        // The new-sample insert runs instead of the plain insert, and the plain one must not run
        // as well.
        Assert.Empty(log.Rpc("sp_sample_collectionInsert"));
    }

    [Fact]
    public void SaveWithAnOldLabNumberKeepsItAndUpdatesTheSampleNumber()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/SampleCollectionSave", Save("731", true)).StatusCode);

        // The old lab number 731 goes onto the bill through the parameter named sn, together with
        // the invoice. No number is generated for it.
        var labno = Assert.Single(log.Rpc("sp_OpdbillLabNoUpdate"));
        Assert.Equal(("731", "C2081"), ((string)labno["sn"], (string)labno["inv_no"]));
        Assert.Empty(log.Rpc("sp_LabNoGenerateInsertOnly"));
        // The existing sample row gets the new sample number through the update procedure, and no
        // new sample is inserted.
        Assert.Equal("S-12", (string)Assert.Single(log.Rpc("sp_sample_collectionInsertNewUpdate"))["sampleno"]);
        Assert.Empty(log.Rpc("sp_sample_collectionInsertNew"));
    }

    [Fact]
    public void SaveWithoutInvoiceFailsBeforeAnySampleIsCollected()
    {
        var log = SqlLog.Start();
        // The body has no inv_no.
        var response = Api.Post("api/SampleCollectionSave", new { gFyPref = "80", txtlabno = "", userid = 4, sample_date = "2024-05-06" });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.False((bool)response.Json()["success"]);
        // The failure answers 500 with success false, and no procedure whose name starts with
        // sp_sample_collection runs, so nothing is half-saved.
        Assert.DoesNotContain(log.Calls(), c => ((string)c["rpc"] ?? "").StartsWith("sp_sample_collection"));
    }

    [Fact]
    public void TemporaryRequestsAreSelectedAndListedByTheirSelection()
    {
        var log = SqlLog.Start();
        Api.Post("api/TempTestreqSampleCollectUpdate", new { sn = 3, userid = "4", selected = true });
        Api.Get("api/TempTestreqSampleCollectSelect?userid=4&selected=false");
        var update = Assert.Single(log.Rpc("sp_temp_testreqSampleCollectUpdate"));
        // userid stays the text "4" as sent, while sn and selected keep their integer and boolean
        // types.
        Assert.Equal((3, "4", true), ((int)update["sn"], (string)update["userid"], (bool)update["selected"]));
        // The select receives selected = false from the query string, after the update above set a
        // row to true.
        Assert.False((bool)Assert.Single(log.Rpc("sp_temp_testreqSampleCollectSelect"))["selected"]);
    }

    [Theory]
    [InlineData(0, "sp_OpdbillSampleCollectedByDate", "sp_OpdbillSampleCollectedBySampleDate")]
    [InlineData(1, "sp_OpdbillSampleCollectedBySampleDate", "sp_OpdbillSampleCollectedByDate")]
    public void RefreshChoosesBillDateOrSampleDateByType(int type, string called, string notCalled)
    {
        var log = SqlLog.Start();
        // type 0 makes the refresh query by bill date and type 1 by sample date.
        Api.Post("api/SampleCollectionRefreshQry1", new { sample_collect = 1, init = "2024-05-01", final = "2024-05-31", type, userid = 4 });
        var call = Assert.Single(log.Rpc(called));
        // The final date reaches the procedure as a midnight DateTime.
        Assert.Equal("2024-05-31T00:00:00", (string)call["final"]);
        Assert.Empty(log.Rpc(notCalled));
    }

    [Fact]
    public void InvoiceRefreshListsItsServicesAndFillsTheUsersTemporaryRequests()
    {
        var log = SqlLog.Start();
        // Although the route is a GET, it also writes the invoice's services into the user's
        // temporary requests.
        Api.Get("api/SampleCollectionRefreshQry2?inv_no=C2081&userid=4");
        Assert.Equal("C2081", (string)Assert.Single(log.Rpc("sp_ServiceListByInvoice"))["inv_no"]);
        var temp = Assert.Single(log.Rpc("sp_temp_testreqSampleCollectInsert"));
        // Exactly one temporary insert runs, carrying the invoice and the integer user id.
        Assert.Equal(("C2081", 4), ((string)temp["inv_no"], (int)temp["userid"]));
    }

    [Fact]
    public void CollectedSamplesOfAnInvoiceAreListedAndReversed()
    {
        // The collected services are answered under "results".
        var rows = Api.Get("api/OpdrecSampleCollectedSelect?inv_no=P5-S1").Json()["results"].AsArray();
        Assert.Equal("CBC", (string)Assert.Single(rows)["servname"]);

        var log = SqlLog.Start();
        Api.Post("api/OpdrecSampleCollectedReverseUPdate", new { inv_no = "P5-S1", sn = 1, tag = 0 });
        var reverse = Assert.Single(log.Rpc("sp_opdrecSampleCollectedReverseUPdate"));
        // The reversal passes inv_no, sn and tag through unchanged.
        Assert.Equal(("P5-S1", 1, 0), ((string)reverse["inv_no"], (int)reverse["sn"], (int)reverse["tag"]));
    }

    [Fact]
    public void TestRequestResultIsWrittenAndTheReportEntryRowsRead()
    {
        var log = SqlLog.Start();
        // Every field is sent as text, and the procedure receives result, flag and fieldname
        // unchanged.
        Api.Post("api/TestReqQueryUpdate", new { result = "13.5", inv_no = "C2081", sn = "2", flag = "H", result_id = "7", servid = "1005", fieldname = "RESULT" });
        var update = Assert.Single(log.Rpc("sp_TestReqQueryUpdate"));
        Assert.Equal(("13.5", "H", "RESULT"), ((string)update["result"], (string)update["flag"], (string)update["fieldname"]));

        Api.Get("api/TestReqReportEntrySelect/?userid=4");
        // The userid from the query string reaches the report-entry select as the integer 4.
        Assert.Equal(4, (int)Assert.Single(log.Rpc("sp_temp_TestReqReportEntrySelect"))["userid"]);
    }
}
