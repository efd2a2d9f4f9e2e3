/*
 * Checks the dynamic form endpoints through the API: each test starts a SQL log, drives the routes
 * with Api.Post or Api.Get, then asserts which stored procedures were called and with which
 * parameters. Saving a field joins its options array into one comma-separated string. A field
 * without options is refused before any SQL call. Fields are read back by form type, and form
 * groups go through insert, get and delete keyed by form type and group name.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>Dynamic form fields and form groups (api/DynamicForm*, api/DynamicFormGroup*; part P7).</summary>
public class P7DynamicFormTests
{
    [Fact]
    public void FormFieldIsSavedWithItsOptionsJoinedByCommasAndDeletedById()
    {
        var log = SqlLog.Start();
        var saved = Api.Post("api/DynamicForm/Insert/Update", new
        {
            id = 4, name = "blood_group_type", label = "Blood Group Type", input_type = "select", options = new[] { "A+", "B+", "O-" },
            required = true, form_type = "discharge_sheet", serial = 6, form_group = "Blood Group", width = 10,
        });
        // The delete is sent before any assertion runs. Its response is not checked; only its
        // recorded procedure call is checked at the end.
        Api.Post("api/DynamicForm/DeleteById", new { id = 4 });

        Assert.Equal(HttpStatusCode.OK, saved.StatusCode);
        var p = Assert.Single(log.Rpc("sp_InsertOrUpdateDynamicForm"));
        // Comparing the sorted key names pins the exact parameter set, whatever order they were
        // sent in: a missing or extra procedure parameter fails here.
        Assert.Equal(new[] { "form_group", "form_type", "id", "input_type", "label", "name", "options", "required", "serial", "width" }, p.Select(k => k.Key).OrderBy(k => k));
        // The three options A+, B+ and O- arrive as one string, joined with commas and no spaces.
        Assert.Equal("A+,B+,O-", (string)p["options"]);
        Assert.Equal(4, (int)p["id"]);
        Assert.True((bool)p["required"]);
        Assert.Equal(10, (int)p["width"]);
        // The delete reaches its procedure with just the id, 4.
        Assert.Equal(4, (int)Assert.Single(log.Rpc("sp_DeletedynamicForms"))["id"]);
    }

    [Fact]
    public void FormFieldWithoutOptionsIsRefusedAndNothingIsSaved()
    {
        var log = SqlLog.Start();
        // No options property is sent, so the array that the save joins is absent, and the API
        // answers 500 with success false.
        var response = Api.Post("api/DynamicForm/Insert/Update", new { id = 0, name = "note", input_type = "text", form_type = "discharge_sheet" });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.False((bool)response.Json()["success"]);
        // An empty log shows the refusal happens before any SQL call, not as a database error.
        Assert.Empty(log.Calls());
    }

    [Fact]
    public void FormFieldsAreListedByFormType()
    {
        var log = SqlLog.Start();
        // Assert.Single fails the test unless the form type yields exactly one field.
        var field = Assert.Single(Api.Get("api/DynamicForm/Select?form_type=discharge_sheet").Json().AsArray());
        Assert.Equal("discharge_sheet", (string)Assert.Single(log.Rpc("sp_DynamicFormsGetByFormType"))["form_type"]);
        // Options come back as the stored comma-joined string, not split into an array.
        Assert.Equal("A+,B+", (string)field["options"]);
        Assert.Equal("Blood Group", (string)field["form_group"]);
        Assert.Equal(10, (int)field["width"]);
    }

    [Fact]
    public void FormGroupsAreAddedListedAndRemovedByFormType()
    {
        var log = SqlLog.Start();
        Api.Post("api/DynamicFormGroup/Insert", new { form_type = "discharge_sheet", form_group = "Diet" });
        var groups = Api.Get("api/DynamicFormGroup/Get?form_type=discharge_sheet").Json().AsArray();
        Api.Post("api/DynamicFormGroup/Delete", new { form_type = "discharge_sheet", form_group = "Diet" });

        Assert.Equal("Diet", (string)Assert.Single(log.Rpc("sp_DynamicFormGroupInsert"))["form_group"]);
        // The groups are compared in sequence, and the Diet group inserted just above is not among
        // the expected results.
        Assert.Equal(new[] { "Blood Group", "Allergy" }, groups.Select(g => (string)g["form_group"]));
        var removed = Assert.Single(log.Rpc("sp_DynamicFormGroupDelete"));
        // The delete is keyed by the pair of form type and group name, compared here as one tuple.
        Assert.Equal(("discharge_sheet", "Diet"), ((string)removed["form_type"], (string)removed["form_group"]));
    }
}
