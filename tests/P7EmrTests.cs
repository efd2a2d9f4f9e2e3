/*
 * Exercises the EMR admission and detail-record routes, asserting the stored procedure calls each
 * request makes and the JSON it reads back. An admission record is saved, then read by ipdno. Its
 * detail rows are saved and listed. Each detail table has Insert, Select and Delete routes named
 * after it, which call sp_ procedures of the same names. Two form posts without a date are refused
 * with a SqlDateTime overflow message, and no SQL call is logged.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>EMR admission form, its details and the EMR detail tables (part P7).</summary>
public class P7EmrTests
{
    [Fact]
    public void AdmissionRecordIsSavedWithTheFormsValuesAndReadBackByIpdno()
    {
        var log = SqlLog.Start();
        // admission_id 0 is posted for the save; the test checks the parameters forwarded, not any
        // id the database assigns.
        var saved = Api.Post("api/AdmissionRecord/InsertOrUpdate", new
        {
            admission_id = 0, fy = "8", ddate = "2024-01-02T10:30:00", userid = 3, ipdno = 42, hospid = 1001, refid = 5, firm = 1, inv_no = "", ipd = true,
        });
        Assert.Equal(HttpStatusCode.OK, saved.StatusCode);
        var p = Assert.Single(log.Rpc("sp_admissionRecord_InsertOrUpdate"));
        // The sorted key list pins the ten parameters of the save procedure.
        Assert.Equal(new[] { "admission_id", "ddate", "firm", "fy", "hospid", "inv_no", "ipd", "ipdno", "refid", "userid" }, p.Select(k => k.Key).OrderBy(k => k));
        Assert.Equal(1001, (int)p["hospid"]);
        Assert.True((bool)p["ipd"]);
        // The date is forwarded as the same ISO string that was posted.
        Assert.Equal("2024-01-02T10:30:00", (string)p["ddate"]);

        // The read goes through a different controller route, AdmissionForm/Select, than the save,
        // and only the first returned row is checked.
        var record = Api.Get("api/AdmissionForm/Select?ipdno=42").Json()[0];
        Assert.Equal(42, (int)Assert.Single(log.Rpc("sp_admissionRecord_Select"))["ipdno"]);
        // The read returns admission id 17, not the 0 that was posted.
        Assert.Equal(17, (int)record["admission_id"]);
        Assert.Equal("2024-01-02T10:30:00", (string)record["ddate"]);
        Assert.True((bool)record["ipd"]);
    }

    [Fact]
    public void AdmissionRecordDetailIsSavedAndListedWithItsTextAdmissionIdAsANumber()
    {
        var log = SqlLog.Start();
        Api.Post("api/AdmissionRecord/InsertAdmissionRecordDetail", new
        {
            sn = 0, admission_id = 17, title = "blood_group_type", result = "O+", ddate = "2024-01-02T10:30:00", userid = 3, ipdno = 42, form_type = "discharge_sheet", inv_no = "",
        });
        var p = Assert.Single(log.Rpc("sp_EmrAdmissionRecordsDetailInsert"));
        // The procedure gets nine parameters, the same count as the posted fields.
        Assert.Equal(9, p.Count);
        Assert.Equal("O+", (string)p["result"]);
        Assert.Equal("discharge_sheet", (string)p["form_type"]);

        // admission_records_detail holds admission_id as varchar(11)
        var row = Api.Get("api/AdmissionRecord/GetAdmissionRecordDetailsByIpdnoAndInvno?ipdno=42").Json()[0];
        // The int cast succeeds on the returned value, so the route answers admission_id in a form
        // JsonNode can convert to the number 17.
        Assert.Equal(17, (int)row["admission_id"]);
        Assert.Equal("O+", (string)row["result"]);
    }

    [Fact]
    public void AnesthesiaDetailsAreInsertedListedAndDeletedByAdmission()
    {
        var log = SqlLog.Start();
        // Here admission_id is posted as the string "17". The insert and delete parameters keep it
        // as a string, while the select takes it from the query string.
        Api.Post("api/AnesthesiaRecordsDetailsInsert", new { admission_id = "17", title = "asa_grade", result = "II", ddate = "2024-01-02T11:00:00", userid = 3, ipdno = 42, inv_no = "" });
        var rows = Api.Get("api/AnesthesiaRecordsDetailsSelect?admission_id=17").Json().AsArray();
        Api.Post("api/AnesthesiaRecordsDetailsDelete", new { admission_id = "17" });

        var inserted = Assert.Single(log.Rpc("sp_AnesthesiaRecordsDetailsInsert"));
        Assert.Equal("17", (string)inserted["admission_id"]);
        Assert.Equal("II", (string)inserted["result"]);
        Assert.Equal("asa_grade", (string)Assert.Single(rows)["title"]);
        Assert.Equal("17", (string)Assert.Single(log.Rpc("sp_AnesthesiaRecordsDetailsDelete"))["admission_id"]);
    }

    [Fact]
    public void EmergencyExaminationSheetReportListsTheRowsOfOneAdmission()
    {
        var log = SqlLog.Start();
        var row = Assert.Single(Api.Get("api/EmrEmergencyExaminationSheetReport?admission_id=17").Json().AsArray());
        var p = Assert.Single(log.Rpc("sp_EmrEmergencyExaminationSheetReport"));
        // The report procedure gets exactly one parameter, admission_id, which comes from the
        // query string as the number 17.
        Assert.Equal(new[] { "admission_id" }, p.Select(k => k.Key));
        Assert.Equal(17, (int)p["admission_id"]);
        Assert.Equal("gcs", (string)row["title"]);
        Assert.Equal(42, (int)row["ipdno"]);
    }

    [Fact]
    public void EachEmrDetailTableRouteReachesItsOwnProcedures()
    {
        // Seventeen detail tables. Each name builds its three routes and its three expected
        // procedure names.
        string[] tables =
        {
            "AnesthesiaRecordsDetails", "BsiRecordsDetails", "ChecklistRecordsDetails", "ClinicalprogressRecordsDetails",
            "ConsentFormRecordsDetails", "ConsultationNoteDetails", "DoctorsRoundDetails", "EmergencyRecordsDetails",
            "EncounterFormDetails", "EvaluationRecordsDetails", "HistopathologyRecordsDetails", "HistoryRecordsDetails",
            "IcuNursingRecordsDetails", "IntakeoutputRecordsDetails", "NursingRecordsDetails", "OperationRecordsDetails",
            "TreatmentRecordsDetails",
        };
        var log = SqlLog.Start();
        // The index i gives each table a distinct admission_id, so a route that reached another
        // table's procedure would show a mismatched pair in the log.
        foreach (var (t, i) in tables.Select((t, i) => (t, i)))
        {
            Api.Post($"api/{t}Insert", new { admission_id = $"{i}", title = t, result = "x", ddate = "2024-01-02", userid = 3, ipdno = 42, inv_no = "" });
            Api.Get($"api/{t}Select?admission_id={i}");
            Api.Post($"api/{t}Delete", new { admission_id = $"{i}" });
        }
        // Each logged call becomes "procedure admission_id". For example, the second table's
        // select gives "sp_BsiRecordsDetailsSelect 1", so routing and order are checked in one
        // comparison.
        var calls = log.Calls().Select(c => $"{c["rpc"]} {c["params"]["admission_id"]}").ToList();
        // The expected list holds 51 entries: Insert, Select and Delete for each table, in array
        // order. Any extra logged call fails the equality.
        Assert.Equal(tables.SelectMany((t, i) => new[] { $"sp_{t}Insert {i}", $"sp_{t}Select {i}", $"sp_{t}Delete {i}" }), calls);
    }

    /// <summary>
    /// The two routes report the error under different JSON keys, value and Message, which the
    /// second argument names.
    /// </summary>
    [Theory]
    [InlineData("api/BSI/Insert", "value")]
    [InlineData("api/BsiRecordsDetailsInsert", "Message")]
    public void EmrFormPostedWithoutADateIsRefusedBeforeReachingTheDatabase(string path, string messageKey)
    {
        var log = SqlLog.Start();
        // No ddate is posted. The expected text is the SqlClient overflow message for a DateTime
        // before the year 1753.
        var response = Api.Post(path, new { ipdno = 42, admission_id = 17 });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("SqlDateTime overflow", (string)response.Json()[messageKey]);
        // The empty log shows no procedure call was recorded, even though the message is an SQL
        // type error.
        Assert.Empty(log.Calls());
    }
}
