/*
 * Each test drives catalogue routes through Api.Get and Api.Post and checks the result against a
 * SqlLog started before its requests: which stored procedure ran, how often, and with which
 * parameter names and values. Bodies are posted either as parsed JSON text, which keeps their
 * exact JSON types, or as anonymous objects. List tests also read the rows they get back, which
 * may come as a bare array or wrapped in a result property. Assert.Single then requires exactly
 * one call to each named procedure.
 */
using System.Net;
using System.Text.Json;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P3, catalogue: drugs, generics, groups and categories, companies, account codes, cash parties, racks, tenders, place order.</summary>
public class P3CatalogueTests
{
    /// <summary>
    /// Each row names the value one parameter must carry. A number such as 1101 or 20 is compared
    /// by its text, so it matches whether the parameter is logged as a number or a string.
    /// </summary>
    [Theory]
    [InlineData("api/DrugProductInfo", "{\"md_code\":501,\"product_info\":\"for fever\"}", "sp_drugproductinfoupdate", "product_info", "for fever")]
    [InlineData("api/Generic/Update", "{\"genid\":\"8\",\"genericname\":\"PARACETAMOL\",\"product_info\":\"fever\"}", "sp_genericUpdate", "product_info", "fever")]
    [InlineData("api/DrugCategory", "{\"category_name\":\"SYRUP\",\"narcotic\":true}", "sp_drugCategoryInsert", "category_name", "SYRUP")]
    [InlineData("api/CashPartyEntry", "{\"particular\":\"HARI STORES\",\"pan\":301234567,\"mobile\":\"9811111111\"}", "sp_CashPartyEntry", "particular", "HARI STORES")]
    [InlineData("api/CashPartyEdit", "{\"code\":42,\"particular\":\"HARI STORES\",\"ac_link_code\":1101}", "sp_CashPartyEdit", "ac_link_code", "1101")]
    [InlineData("api/DrugRackInsert", "{\"rackid\":2,\"md_code\":501}", "sp_drug2rackInsert", "rackid", "2")]
    [InlineData("api/FillTenderInsert", "{\"md_code\":501,\"qty\":20,\"rate\":1.5,\"userid\":3}", "sp_FillTenderInsert", "qty", "20")]
    [InlineData("api/PlaceOrderInsert", "{\"md_code\":501,\"qty\":20,\"remark\":\"URGENT\",\"userid\":3}", "sp_PlaceOrderInsert", "remark", "URGENT")]
    [InlineData("api/PlaceOrderDeleteEach", "{\"sn\":4,\"userid\":3,\"login_id\":4,\"session_id\":5}", "sp_PlaceOrderDeleteEach", "sn", "4")]
    public void CatalogueEntriesReachTheirProcedureWithTheEnteredValues(string path, string body, string procedure, string parameter, string value)
    {
        var log = SqlLog.Start();
        // Parsing the body text keeps its JSON types, so genid arrives as the string "8" while
        // md_code arrives as a number.
        var response = Api.Post(path, JsonDocument.Parse(body).RootElement);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // Assert.Single fails if the procedure ran zero times or more than once, so a route that
        // calls it twice also fails.
        Assert.Equal(value, Assert.Single(log.Rpc(procedure))[parameter].ToString());
    }

    /// <summary>
    /// Only five of the party's fields are posted, yet the call must name all fourteen parameters,
    /// so every field left out must still be sent.
    /// </summary>
    [Fact]
    public void CashPartyEntryPassesEveryPartyField()
    {
        var log = SqlLog.Start();
        Api.Post("api/CashPartyEntry", new { particular = "HARI STORES", address = "PATAN", telephone = "5550001", email = "hari@example.com", userid = 3 });
        var call = Assert.Single(log.Rpc("sp_CashPartyEntry"));
        // Both sides are sorted with ordinal comparison, so the order in which the API adds
        // parameters does not matter.
        Assert.Equal(new[] { "ac_link_code", "address", "code", "dda", "email", "mobile", "ncda", "pan", "particular", "ref_code", "reg_no", "status", "telephone", "userid" },
            call.Select(p => p.Key).OrderBy(k => k, StringComparer.Ordinal));
        Assert.Equal("PATAN", (string)call["address"]);
    }

    /// <summary>
    /// Six posted fields must still produce all twenty-two generic parameters. Ordinal sorting puts
    /// "after_meal" before "afternoon" and "dose_Detail" before "dosetype", because '_' sorts below
    /// both 'n' and 't'.
    /// </summary>
    [Fact]
    public void GenericInsertPassesEveryGenericField()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/Generic", new { genid = "8", genericname = "PARACETAMOL", grpid = 3, morning = true, times = "TDS", days = 5 }).StatusCode);
        var call = Assert.Single(log.Rpc("sp_genericInsert"));
        Assert.Equal(new[] { "after_meal", "afternoon", "before_meal", "days", "dose_Detail", "dosetype", "drugcat", "empty", "english", "evening", "genericname", "genid", "grpid",
            "hib_code", "morning", "nepali", "night", "product_info", "remarks", "sleep", "ssf_code", "times" }, call.Select(p => p.Key).OrderBy(k => k, StringComparer.Ordinal));
        Assert.Equal("PARACETAMOL", (string)call["genericname"]);
        Assert.Equal(3, (int)call["grpid"]);
        Assert.Equal("TDS", (string)call["times"]);
    }

    /// <summary>
    /// The query carries both grpid and search, but grpid must be the call's only parameter, and
    /// the answer must be the single ANTIBIOTIC row.
    /// </summary>
    [Fact]
    public void DrugGroupAsksForTheGroupByItsIdAlone()
    {
        var log = SqlLog.Start();
        Assert.Equal("ANTIBIOTIC", Assert.Single(Api.Get("api/DrugGroup?grpid=3&search=ANTI").Json().AsArray())["groupname"].ToString());
        Assert.Equal(new[] { "grpid" }, Assert.Single(log.Rpc("sp_druggroupselect")).Select(p => p.Key));
    }

    [Theory]
    [InlineData("api/AcCodeSelect/RAM", "sp_accodeselect1", "particular", "RAM TRADERS")]
    [InlineData("api/cmplist?comp_code=12", "sp_cmplistselect", "compname", "EVEREST DRUGS")]
    [InlineData("api/DrugCategory/4", "sp_drug_categoryselect", "cnt", "12")]
    [InlineData("api/DrugRackSelect?md_code=501", "sp_drug2rackSelect", "rackno", "R-2")]
    [InlineData("api/FillTenderGetBalance?md_code=501", "sp_FillTenderGetBalance", "bal", "40")]
    [InlineData("api/PlaceOrderSelect?userid=3&login_id=4&session_id=5", "sp_PlaceOrderSelect", "remarks", "URGENT")]
    public void CatalogueListsAnswerTheRowsOfTheirProcedure(string path, string procedure, string column, string value)
    {
        var log = SqlLog.Start();
        var json = Api.Get(path).Json();
        // Some routes answer a bare JSON array and others an object whose result property holds
        // the rows, so both shapes are unwrapped here.
        var rows = json is System.Text.Json.Nodes.JsonArray ? json.AsArray() : json["result"].AsArray();
        Assert.Equal(value, Assert.Single(rows)[column].ToString());
        Assert.Single(log.Rpc(procedure));
    }

    /// <summary>
    /// A search that is left out, whether as the empty path segment in api/AcCodeSelect/ or as a
    /// missing query value, must reach the procedure as an empty string. A (string) cast on a null
    /// parameter gives null, which would fail the equality check.
    /// </summary>
    [Theory]
    [InlineData("api/AcCodeSelect/", "sp_accodeselect1", "search", "")]
    [InlineData("api/cmplist?comp_code=12", "sp_cmplistselect", "search", "")]
    [InlineData("api/cmplist1/?comp_code=12&search=EVE", "sp_cmplistselect", "search", "EVE")]
    public void ASearchLeftOutSearchesForEverything(string path, string procedure, string parameter, string value)
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get(path).StatusCode);
        Assert.Equal(value, (string)Assert.Single(log.Rpc(procedure))[parameter]);
    }

    [Fact]
    public void TheGenericListIsOnlyForSignedInUsers()
    {
        // A request that is not signed in must get 401 and must not reach the procedure. The same
        // route, when signed in, answers the generic rows.
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Get("api/GenericList").StatusCode);
        Assert.Empty(log.Rpc("sp_genericlistselect"));
        Assert.Equal("PARACETAMOL", (string)Api.Get("api/GenericList", signedIn: true).Json()[0]["genericname"]);
    }
}
