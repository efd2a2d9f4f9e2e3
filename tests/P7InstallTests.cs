/*
 * Checks the schema-install routes under api/ModifyStructure by capturing the SQL batches each GET
 * sends and comparing their text. Install returns the batches with whitespace runs collapsed to
 * single spaces. Created picks the object name out of each batch that begins with a create
 * statement, so the tests can assert which procedures, tables and views are made and in what
 * order. The tests cover the EMR procedures and their drops, the EMR record tables, the
 * dynamic-form procedures and seed, and that Emr/All equals the three separate installs in
 * sequence. They also cover the eye-clinic detail procedures and pivot views.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// The install endpoints of the EMR, EMR record, dynamic-form and eye clinic tables, procedures
/// and pivots (api/ModifyStructure/Emr*, .../DynamicForms, .../telsavia/*; part P7).
/// </summary>
public class P7InstallTests
{
    /// <summary>
    /// Each call starts its own log, so the list holds the batches of this one route. Collapsing
    /// every whitespace run lets assertions match multi-line SQL as single-spaced text; for
    /// example, "create\n  table x" becomes "create table x".
    /// </summary>
    private static List<string> Install(string route)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/ModifyStructure/" + route).StatusCode);
        // Trim removes any leading space so the ^create anchor in Created can match the start of a
        // batch.
        return log.Batches().Select(b => Regex.Replace(b, @"\s+", " ").Trim()).ToList();
    }

    /// <summary>"create procedure X" / "create table X" / "create view X" of each batch that creates one.</summary>
    private static List<string> Created(List<string> batches, string kind) =>
        batches.Select(b => Regex.Match(b, $@"^create (?:{kind}) (\w+)", RegexOptions.IgnoreCase))
            .Where(m => m.Success).Select(m => m.Groups[1].Value).ToList();

    [Fact]
    public void EmrInstallDropsTheAdmissionProceduresThenCreatesAndLogsEach()
    {
        var batches = Install("Emr");
        string[] procedures =
        {
            "sp_admissionRecord_InsertOrUpdate", "sp_admissionRecord_Select", "sp_EmrAdmissionRecordsDetailInsert",
            "sp_EmrAdmissionRecordsDetailSelect", "sp_EmrAdmissionRecordsDetailSelectByIpdno", "sp_EmrAdmissionRecordsDetailGet",
            "sp_UpdateAdmissionDetails", "sp_DeleteAdmissionDetails", "sp_EMRPatientHistoryByHospid",
        };
        // Created's result is compared in order, so the nine procedures must be created in exactly
        // this sequence, with no other procedure created.
        Assert.Equal(procedures, Created(batches, "proc|procedure"));
        // The drops are looked for only in batches before the first create, so a drop sent after a
        // create fails the check.
        int firstCreate = batches.FindIndex(b => b.StartsWith("create", StringComparison.OrdinalIgnoreCase));
        // The trailing space in "drop proc {p} " stops a name from matching a longer name that
        // starts with it, such as sp_EmrAdmissionRecordsDetailSelect inside
        // sp_EmrAdmissionRecordsDetailSelectByIpdno.
        Assert.All(procedures, p => Assert.Contains(batches.Take(firstCreate), b => b.Contains($"drop proc {p} ")));
        // The batch right after the first create must log that procedure's install, with its API
        // route and the number 601. This pins that a log insert follows the create.
        Assert.Contains("values ('sp_admissionRecord_InsertOrUpdate', 1, getdate(), 'Success','api/AdmissionRecord/InsertOrUpdate',601 )", batches[firstCreate + 1]);
    }

    [Fact]
    public void EmrRecordInstallCreatesEachTableBeforeTheProceduresThatUseIt()
    {
        var batches = Install("EmrRecord");
        var tables = Created(batches, "table");
        // Twenty-nine create table batches are expected. The first three must be the two form
        // tables, then admission_records.
        Assert.Equal(29, tables.Count);
        Assert.Equal(new[] { "dynamic_forms", "dynamic_form_groups", "admission_records" }, tables.Take(3));
        Assert.Contains("EmergencyExaminationSheet", tables);
        int lastTable = batches.FindLastIndex(b => b.StartsWith("create table", StringComparison.OrdinalIgnoreCase));
        int firstProcedure = batches.FindIndex(b => Regex.IsMatch(b, "^create (proc|procedure) ", RegexOptions.IgnoreCase));
        // Every table batch must come before any procedure batch. If no procedure were created,
        // FindIndex would give -1 and this check would fail.
        Assert.True(lastTable < firstProcedure);
        // The rename must appear as a whole batch, after whitespace collapsing. It turns the
        // EmergencyExaminationSheet hospid column into ipdno.
        Assert.Contains("EXEC sp_rename 'dbo.EmergencyExaminationSheet.hospid', 'ipdno', 'COLUMN';", batches);
        var procedures = Created(batches, "proc|procedure");
        Assert.Contains("sp_EmrBsiInsert", procedures);
        Assert.Contains("sp_EmrAnesthesiaInsert", procedures);
        Assert.Contains("sp_EmrEncounterFormInsert", procedures);
    }

    [Fact]
    public void DynamicFormsInstallCreatesTheFormProceduresAndSeedsTheDischargeSheet()
    {
        var batches = Install("DynamicForms");
        Assert.Equal(new[]
        {
            "sp_InsertOrUpdateDynamicForm", "sp_DynamicFormsGetByFormType", "sp_DeleteDynamicForms",
            "sp_DynamicFormGroupInsert", "sp_DynamicFormGroupGet", "sp_DynamicFormGroupDelete",
        }, Created(batches, "proc|procedure"));
        // The seed is taken as the very last batch, so it must run after all the procedures.
        var seed = batches.Last();
        // The seed guards itself with a row count, so it inserts rows only when dynamic_forms is
        // empty.
        Assert.StartsWith("declare @row_count int select @row_count= count(*) from dynamic_forms if @row_count=0", seed);
        Assert.Contains("('discharge_sheet','Medication on Discharge')", seed);
    }

    [Fact]
    public void EmrAllInstallsWhatTheEmrDynamicFormsAndEmrRecordInstallsDo()
    {
        // SelectMany runs the three installs one after another, each with its own log, and
        // concatenates their batches in that order.
        var parts = new[] { "Emr", "DynamicForms", "EmrRecord" }.SelectMany(Install).ToList();
        var all = Install("Emr/All");
        // Whole-list equality means Emr/All sends the same batches, in text and order, with
        // nothing added.
        Assert.Equal(parts, all);
    }

    /// <summary>
    /// Each case lists its expected procedures separated by spaces.
    /// </summary>
    [Theory]
    [InlineData("telsavia/VisionAndRefraction",
        "sp_VisionandRefractionInsert sp_VisionandRefractionUpdate sp_VisionandRefractionSelect sp_VisionandRefractionDelete " +
        "sp_VisionandRefraction_detailsInsert sp_VisionandRefraction_detailsUpdate sp_VisionandRefraction_detailsSelect sp_VisionandRefraction_detailsDelete " +
        "sp_TempVisionandRefraction_detailsInsert sp_TempVisionandRefraction_detailsBulkInsert sp_TempVisionandRefraction_detailsDelete")]
    [InlineData("telsavia/QolSurvey",
        "sp_OqlSurvey_detailsInsert sp_OqlSurvey_detailsSelect sp_OqlSurvey_detailsDelete sp_TempOqlSurvey_detailsInsert sp_TempOqlSurvey_detailsBulkInsert sp_TempOqlSurvey_detailsDelete")]
    [InlineData("telsavia/SmokingHistory",
        "sp_smoking_history_detailsInsert sp_smoking_history_detailsSelect sp_smoking_history_detailsDelete sp_TempSmoking_History_detailsInsert sp_TempSmoking_History_detailsBulkInsert sp_TempSmoking_History_detailsDelete")]
    [InlineData("telsavia/PastEyeHistory",
        "sp_Past_Eye_History_detailsInsert sp_Past_Eye_History_detailsSelect sp_Past_Eye_History_detailsDelete sp_TempPast_Eye_History_detailsInsert sp_TempPast_Eye_History_detailsBulkInsert sp_TempPast_Eye_History_detailsDelete")]
    [InlineData("telsavia/OcularInvestigation",
        "sp_ocular_investigation_DetailInsert sp_ocular_investigation_DetailSelect sp_ocular_investigation_DetailDelete sp_TempOcular_Investigation_DetailInsert sp_TempOcular_Investigation_DetailBulkInsert sp_TempOcular_Investigation_DetailDelete")]
    [InlineData("telsavia/OcularExamination",
        "sp_Ocular_Examination_detailsInsert Ocular_Examination_detailsSelect Ocular_Examination_detailsDelete sp_TempOcular_Examination_detailsInsert sp_TempOcular_Examination_detailsBulkInsert sp_TempOcular_Examination_details_Delete")]
    [InlineData("telsavia/CommonEyeProblem",
        "sp_Chief_Complain_detailsInsert sp_Chief_Complain_detailsSelect sp_Chief_Complain_detailsDelete sp_TempCommonEyeProblems_detailsInsert sp_TempCommonEyeProblems_detailsBulkInsert sp_TempCommonEyeProblems_detailsDelete")]
    public void EyeClinicInstallCreatesTheProceduresOfItsDetails(string route, string procedures)
    {
        var batches = Install(route);
        // Created is given just "procedure" here, so a batch that uses the short proc keyword
        // would not be counted.
        Assert.Equal(procedures.Split(' '), Created(batches, "procedure"));
        // Exactly one batch may contain the bulk-insert name, matched in both the details and
        // Detail spellings that the tables use.
        var bulk = Assert.Single(batches, b => b.Contains("detailsBulkInsert") || b.Contains("DetailBulkInsert"));
        // The bulk insert must copy the user's rows from its temp table into the details table,
        // using the procedure's date, hospid and mrdno. It must then delete those temp rows, all
        // in one batch.
        Assert.Matches(@"insert into \w+ \( title, result, tick_mark, ddate, hospid, mrdno \) select title, result, tick_mark, @ddate, @hospid, @mrdno from Temp\w+ where userid=@userid delete from Temp\w+ where userid=@userid", bulk);
    }

    [Theory]
    [InlineData("CommonEyeProblemPivot", "Chief_Complain_details", "sp_ChiefComplainPivotSelect")]
    [InlineData("EyeDonationPivot", "EyeDonation_details", "sp_EyeDonationPivotSelect")]
    [InlineData("FearAndPreceptionPivot", "FearAndPreception_details", "sp_FearAndPreceptionPivotSelect")]
    [InlineData("LabExaminationPivot", "Lab_Examination_details", "sp_LabExaminationPivotSelect")]
    [InlineData("MedicalOcularHistoryPivot", "MedicalOcularHistory_details", "sp_MedicalOcularHistoryDetailsPivotSelect")]
    [InlineData("OcularExaminationPivot", "Ocular_Examination_details", "sp_OcularExaminationPivotSelect")]
    [InlineData("OcularInvestigationPivot", "ocular_investigation_Detail", "sp_OcularInvestigationPivotSelect")]
    [InlineData("PastEyeHistoryPivot", "Past_Eye_History_details", "sp_PastEyeHistoryPivotSelect")]
    [InlineData("QolSurveyPivot", "OqlSurvey_details", "sp_OqlSurveyDetailsPivotSelect")]
    [InlineData("SmokingHistoryPivot", "smoking_history_details", "sp_SmokingHistoryPivotSelect")]
    [InlineData("VisionAndRefractionPivot", "VisionandRefraction_details", "sp_VisionRefractionPivotSelect")]
    public void EyePivotInstallCreatesTheTitleViewAndTheProcedurePivotingOnIt(string route, string table, string procedure)
    {
        var batches = Install("telsavia/" + route);
        // A pivot install sends just two batches: the view first, then the procedure.
        Assert.Equal(2, batches.Count);
        // The view lists each distinct title of the details table; those titles become the pivot
        // columns.
        Assert.Equal($"create view {table}_view as select title from {table} group by title", batches[0]);
        Assert.StartsWith($"create procedure {procedure} as begin begin try begin transaction", batches[1]);
        // Titles of zero length are left out of the column list.
        Assert.Contains($"select title from {table} group by title ) a where len(title)>0", batches[1]);
        // The left join on mrdno keeps detail rows that have no eye_registration match.
        Assert.Contains($"FROM {table} p INNER JOIN {table}_view c ON c.title = p.title left join eye_registration e on p.mrdno=e.mrdno", batches[1]);
        // The procedure builds its query text around the column list in @columns, prints it, and
        // runs it through sp_executesql inside the transaction.
        Assert.Contains("PIVOT( max(result) FOR title IN ('+ @columns +') ) AS pivot_table;'; print @sql EXECUTE sp_executesql @sql; commit transaction end try", batches[1]);
    }
}
