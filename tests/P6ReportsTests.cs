/*
 * Checks the monthly HMIS report routes and the DHIS2 look-up routes. A report route turns its
 * monthname into a date range, reads the month's figures from the database, and posts one data
 * value set to the outside HMIS service. OutsideLog captures that post, and Posted and Values
 * unpack its JSON body. The look-up routes fetch names or data sets from outside and store them
 * row by row in sp_HmisReportApiDetailInsert.
 */
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Part P6: the monthly HMIS reports built from the database and posted to DHIS2 (the stand-in
/// of stubs/Outside/Hmis.cs), and the DHIS2 look-ups. The month 2081/04, the HMIS credentials and
/// the lookup slots come from stubs/SqlServer/rows/P6.json.
/// </summary>
public class P6ReportsTests
{
    /// <summary>
    /// Takes the single request sent to dataValueSets and parses its body text as a JSON object.
    /// The test fails if there is no such request or more than one.
    /// </summary>
    private static JsonObject Posted(OutsideLog outside) =>
        JsonNode.Parse((string)Assert.Single(outside.Requests("/hmis/api/dataValueSets"))["body"]).AsObject();

    /// <summary>
    /// Flattens each data value into (dataElement, categoryOptionCombo, value) in posted order, so
    /// tests can compare by position.
    /// </summary>
    private static List<(string, string, string)> Values(JsonObject set) =>
        set["dataValues"].AsArray().Select(v => ((string)v["dataElement"], (string)v["categoryOptionCombo"], (string)v["value"])).ToList();

    [Fact]
    public void IpdMorbidityPostsEachDiagnosisOfTheMonth()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/HMISIpdMorbidity?monthname=2081/04").StatusCode);

        var range = Assert.Single(log.Rpc("sp_HMISIPDMorbidity"));
        // The month's start and end dates from the range procedure are passed as midnight
        // DateTimes.
        Assert.Equal(("2024-07-16T00:00:00", "2024-08-15T00:00:00"), ((string)range["initdt"], (string)range["finaldt"]));
        var request = Assert.Single(outside.Requests("/hmis/api/dataValueSets"));
        // The Authorization header is "Basic " followed by the base64 of the stored user and
        // password, joined with a colon and encoded as ASCII.
        Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("hmisuser:hmispass")), (string)request["headers"]["Authorization"]);
        var set = Posted(outside);
        // The period is the monthname with its slash removed.
        Assert.Equal(("CjuEkVeLgsT", "208104", "ORGUNIT0001", "A09"), ((string)set["dataSet"], (string)set["period"], (string)set["orgUnit"], (string)set["attributeOptionCombo"]));
        var values = Values(set);
        // There are 24 values in total, one for each age-and-sex slot of the month's diagnoses.
        Assert.Equal(24, values.Count);
        Assert.Equal(("de675", "coc675", "1"), values[0]);   // female, 0-7 days
        Assert.Equal(("de702", "coc702", "4"), values[3]);   // male, 8-28 days
        Assert.Equal(("de700", "coc700", "24"), values[23]); // male, 70 years and over
    }

    [Fact]
    public void IndoorServicesPostsTheDischargesAndCountsOfTheMonth()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/HMISIndoorServices?monthname=2081/04").StatusCode);

        // The discount report runs twice, first with sn 2 and then with sn 1, and its values are
        // posted in that same order.
        Assert.Equal(new[] { 2, 1 }, log.Rpc("sp_HMISDiscountReport").Select(p => (int)p["sn"]));
        // The SQL batches (the entries with a non-null batch) each carry a title parameter, run in
        // this order.
        Assert.Equal(new[] { "Major", "Minor", "Plaster", "Inter", "OPD" }, log.Calls().Where(c => c["batch"] != null).Select(c => (string)c["params"]["title"]));
        var values = Values(Posted(outside));
        // There are 50 values in all. The checks below locate groups by position, so adding or
        // reordering a slot shifts every index after it.
        Assert.Equal(50, values.Count);
        Assert.Equal(new[] { ("de549", "coc549", "3"), ("de550", "coc550", "4") }, values.Take(2)); // recovered, 0-7 days: female, male
        Assert.Equal(new[] { "de567", "de568", "de553", "de554" }, values.Skip(2).Take(4).Select(v => v.Item1)); // recovered, 8-28 days and 20-29 years: one slot pair each
        Assert.Equal(new[] { ("de519", "coc519", "1"), ("de520", "coc520", "2") }, values.Skip(6).Take(2)); // referred, 8-28 days
        Assert.Equal("coc643", values.Single(v => v.Item1 == "de643").Item2); // free health referrals, ultra poor/poor
        Assert.Equal(new[] { "6", "1500.5", "2", "300" }, values.Skip(36).Take(4).Select(v => v.Item3)); // discounts: count and amount, sn 2 then 1
        Assert.Equal(new[] { "1", "2" }, values.Skip(40).Take(2).Select(v => v.Item3)); // major surgery: female, male
    }

    [Fact]
    public void Report1PostsOnlyTheCountsAboveZero()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/HMISReport1?monthname=2081/04").StatusCode);

        // Report1 passes the monthname to sp_HMISReportOne3 unchanged.
        Assert.Equal("2081/04", (string)Assert.Single(log.Rpc("sp_HMISReportOne3"))["monthname"]);
        Assert.Single(log.Rpc("sp_HMISReportOne2")); // NEW_REGISTRATION_SYSTEM is not YES
        Assert.Empty(log.Rpc("sp_HMISReportOne2Ethinic"));
        // Only the two counts above zero are posted, in this order. A zero count adds no value at
        // all.
        Assert.Equal(new[] { ("de361", "coc361", "12"), ("de303", "coc303", "5") }, Values(Posted(outside)));
    }

    [Fact]
    public void LabReportPostsEachCountUnderItsSlotAndDropsASlotOutsideTheList()
    {
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/HMISLabReport?monthname=2081/04").StatusCode);

        var set = Posted(outside);
        // The lab report posts under its own dataSet, but with the same period as the other
        // reports.
        Assert.Equal(("jZ0ClbXLtgz", "208104"), ((string)set["dataSet"], (string)set["period"]));
        Assert.Equal(new[] { ("de100", "coc100", "12") }, Values(set)); // the row of slot 9999 is dropped
    }

    // a month that sp_Month2Date (or the report's procedure) does not know ends in an error, and nothing is posted
    [Theory]
    [InlineData("api/HMISIpdMorbidity")]
    [InlineData("api/HMISIndoorServices")]
    [InlineData("api/HMISReport1")]
    public void ReportOfAnUnknownMonthFailsWithoutPosting(string route)
    {
        var outside = OutsideLog.Start();
        // Month 13 fails with 500, and nothing at all is sent under /hmis/api/.
        Assert.Equal(HttpStatusCode.InternalServerError, Api.Get(route + "?monthname=2081/13").StatusCode);
        Assert.Empty(outside.Requests("/hmis/api/"));
    }

    [Fact]
    public void Dhis2GetUIdValuesAnswersTheSlotAndCopiesEverySlotsNames()
    {
        var log = SqlLog.Start();
        var response = Api.Get("api/DHIS2GetUIdValues?uname=dataelement_name&uid=675");
        // The answer is the one name asked for, returned as a bare JSON string.
        Assert.Equal("Inpatient morbidity", (string)response.Json());

        var rows = log.Rpc("sp_HmisReportApiDetailInsert");
        // A single look-up still inserts 4673 rows, one for each slot, copying every slot's names
        // along the way.
        Assert.Equal(4673, rows.Count);
        var slot = rows.Single(r => (int)r["sn"] == 675);
        Assert.Equal(("Hospital services", "Inpatient morbidity", "Age and sex", "Female, 0-7 days"),
            ((string)slot["datasetname"], (string)slot["dataelement_name"], (string)slot["category_name"], (string)slot["categoryoptioncombo_name"]));
    }

    [Fact]
    public void DataSetsStoresEachDataSetThatDhis2Lists()
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/dataSets").StatusCode);

        // The data set list is fetched with a single GET.
        Assert.Equal("GET", (string)Assert.Single(outside.Requests("/hmis/api/dataSets"))["method"]);
        var rows = log.Rpc("sp_HmisReportApiDetailInsert");
        // The stored rows are numbered from 1 in the order the outside list gives them, each with
        // its data set id.
        Assert.Equal(new[] { (1, "CjuEkVeLgsT"), (2, "jZ0ClbXLtgz"), (3, "w3gqKS2FQO4") }, rows.Select(r => ((int)r["sn"], (string)r["id"])));
        Assert.Equal("ART_regimens", (string)rows[2]["displayName"]);
    }
}
