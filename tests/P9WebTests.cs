using System.Net;
using Xunit;

namespace Backend.Tests;

public class P9WebTests
{
    [Fact]
    public void MenuControlGrantsAFormToAUser()
    {
        // The mark is taken before the POST so Rpc returns only this test's call; a mark taken
        // afterwards would see nothing.
        var log = SqlLog.Start();
        Api.Post("api/MenuControlInsertByForm", new { form_id = 704, userid = 3 });
        var p = Assert.Single(log.Rpc("sp_MenuControlInsertByForm"));
        Assert.Equal(704, (int)p["form_id"]);
        Assert.Equal(3, (int)p["userid"]);
    }

    [Fact]
    public void MenuOfAModuleIsReadForTheUser()
    {
        var log = SqlLog.Start();
        Assert.NotNull(Api.Get("api/MenuControlByModuleSelect?module=PHARMACY&userid=3").Json()["data"]);
        Assert.Equal("PHARMACY", (string)Assert.Single(log.Rpc("sp_MenuControlByModuleSelect"))["module"]);
    }

    [Fact]
    public void WebsiteContentIsReadAndWritten()
    {
        var log = SqlLog.Start();
        Api.Get("api/PageContent/about");
        Api.Get("api/GetSettingsDetailByName?name=logo");
        // Insert and update send the same record with different values, so the asserts below can
        // tell the two procedures apart by value.
        Api.Post("api/SettingsInsert", new { id = 2, name = "logo", display_name = "Logo", value = "a.png", published = true, serial = 1, SettingGroup = "WEB" });
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/SettingsUpdate", new { id = 2, name = "logo", display_name = "Logo", value = "b.png", published = true, serial = 1, SettingGroup = "WEB" }).StatusCode);
        Api.Post("api/InsertDonationInfo", new { donation_date = "2024-01-02", donor_name = "Hari", donation_amount = 500, donation_remarks = "x" });
        // Assert.Single fails if a request calls its procedure twice or not at all.
        Assert.Equal("about", (string)Assert.Single(log.Rpc("sp_page_contentselect"))["title"]);
        Assert.Equal("logo", (string)Assert.Single(log.Rpc("sp_SettingsGetByName"))["name"]);
        Assert.Equal("a.png", (string)Assert.Single(log.Rpc("sp_SettingsInsert"))["value"]);
        Assert.Equal("b.png", (string)Assert.Single(log.Rpc("sp_SettingsUpdate"))["value"]);
        Assert.Equal(500, (int)Assert.Single(log.Rpc("sp_insert_donation_info"))["donation_amount"]);
    }

    [Fact]
    public void TestPageIsServedThroughTheMvcRoute()
    {
        // No SqlLog is taken, because only the rendered page is checked.
        Assert.Contains("<h2>Index</h2>", Api.Get("test/Index").Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void InstallingTheWebTablesSendsTheirProcedures()
    {
        var log = SqlLog.Start();
        Api.Get("api/ModifyStructure/Web");
        Api.Get("api/ModifyStructure/WebMenu");
        Api.Get("api/ModifyStructure/Shared");
        Api.Get("api/ModifyStructure/Dashboard");
        var batches = log.Batches();
        // The settings procedure is matched on a case-insensitive CREATE, while the other two need
        // the exact text.
        Assert.Contains(batches, b => b.Contains("sp_SettingsInsert") && b.Contains("CREATE proc", StringComparison.OrdinalIgnoreCase));
        Assert.Contains(batches, b => b.Contains("CREATE PROCEDURE sp_MenuControlByModuleSelect"));
        Assert.Contains(batches, b => b.Contains("CREATE PROCEDURE sp_GetNewCode"));
        // Calls also returns rpc entries with no batch member, so the ?? "" keeps Contains from
        // running on null.
        Assert.Contains(log.Calls(), c => ((string)c["batch"] ?? "").Contains("insert into modifyStructureHistory"));
        // Captures the first number after values in each webmenusys insert, so "values (704 ,"
        // gives "704"; the pattern needs a space after the digits.
        var formIds = batches.SelectMany(b => System.Text.RegularExpressions.Regex.Matches(b, @"insert into webmenusys \([^)]*\) values \((\d+) ").Select(m => m.Groups[1].Value)).ToList();
        Assert.NotEmpty(formIds);
        Assert.Equal(formIds.Count, formIds.Distinct().Count()); // each menu entry its own form_id (the key)
    }

    [Fact]
    public void InstallingAllCreatesTheProceduresOfEveryPart()
    {
        var log = SqlLog.Start();
        Assert.Equal(System.Net.HttpStatusCode.OK, Api.Get("api/ModifyStructure/All").StatusCode);
        var creates = log.Batches().Where(b => b.Contains("create", StringComparison.OrdinalIgnoreCase)).ToList();
        // shared, member setup, OPD billing, IPD report section, pharmacy purchase and sales,
        // laboratory, HMIS, EMR, web menu
        foreach (var procedure in new[] { "sp_GetNewCode", "sp_Member_Insert", "sp_opdbill_infoInsert", "sp_BedBookingInsert",
            "sp_PurchaseReturnRegister", "sp_SalesReturnInsert", "sp_LabDetailUpdate", "sp_ChildHealthCardInsert",
            "sp_EmrAnesthesiaInsert", "sp_MenuControlByModuleSelect" })
        {
            // Ignoring case, a procedure name found anywhere in any batch containing "create"
            // counts as created.
            Assert.Contains(creates, b => b.Contains(procedure, StringComparison.OrdinalIgnoreCase));
        }
    }
}
