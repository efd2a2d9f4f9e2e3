/*
 * Checks the lab setup endpoints through the procedures they reach or the fixture rows they
 * return. They cover the antibiotic and bacteria lists, the antibiotic entries of a test, data
 * types, lab details, the lab service search and template deletion. The last test installs the
 * laboratory procedures through ModifyStructure. It then checks, in the raw SQL batches sent, that
 * each listed procedure is created and that a history row records it.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Antibiotics and bacteria (Controllers/Lab/AntibioticList, AntibioticsListEntry, BacteriaList),
/// lab test setup (Controllers/NewController/LaboratoryDocs, RadiologyDocs) and the installation
/// of the laboratory procedures (api/ModifyStructure/Laboratory/All).
/// </summary>
public class P5LabSetupTests
{
    [Fact]
    public void AntibioticsAreSearchedAndAdded()
    {
        // The search text is only a fragment of the name. The entry list route finds nothing for
        // cef.
        var found = Assert.Single(Api.Get("api/AntibioticList?search=amo").Json().AsArray());
        Assert.Equal((3, "AMOXICILLIN"), ((int)found["sn"], (string)found["antibiotics"]));
        Assert.Empty(Api.Get("api/AntibioticsListEntry/List?search=cef").Json().AsArray());

        var log = SqlLog.Start();
        // Adding an antibiotic posts only its name to sp_ANTIBIOTICSInsert.
        Api.Post("api/AntibioticList", new { antibiotics = "CEFTRIAXONE" });
        Assert.Equal("CEFTRIAXONE", (string)Assert.Single(log.Rpc("sp_ANTIBIOTICSInsert"))["antibiotics"]);
    }

    [Fact]
    public void AntibioticEntryOfATestIsAddedListedAndDeleted()
    {
        var log = SqlLog.Start();
        // servid and sn are posted as strings and reach their procedures as strings.
        Api.Post("api/AntibioticsListEntry", new { inv_no = "C2081", servid = "1010", antibiotics = "AMOXICILLIN", type = "S" });
        Api.Get("api/AntibioticsListEntry?inv_no=C2081&servid=1010");
        Api.Post("api/AntibioticsListEntry/Delete", new { inv_no = "C2081", sn = "6" });
        Assert.Equal("S", (string)Assert.Single(log.Rpc("sp_AntibioticsListInsert"))["type"]);
        Assert.Equal("1010", (string)Assert.Single(log.Rpc("sp_antibioticslistSelect"))["servid"]);
        Assert.Equal("6", (string)Assert.Single(log.Rpc("sp_antibioticslistDelete"))["sn"]);
    }

    [Fact]
    public void BacteriaAreListedAndSetUpAndTheGrowthWritten()
    {
        // Contains is used rather than Single because the list may hold several bacteria.
        Assert.Contains(Api.Get("api/BacteriaList").Json().AsArray(), b => (string)b["bacterianame"] == "E. COLI" && (int)b["sn"] == 4);

        var log = SqlLog.Start();
        Api.Post("api/BacteriaList", new { bacterianame = "KLEBSIELLA", result_type = "GROWTH" });
        // The growth update is keyed by invoice and sn, and it records the isolated bacterium and
        // its pattern.
        Api.Post("api/AntibioticsListEntry/TestReqBacterialUpdate", new { inv_no = "C2081", sn = "2", bacterial_growth = "YES", isolated_bacteria = "KLEBSIELLA", growth_pattern = "HEAVY", remarks = "" });
        Assert.Equal("KLEBSIELLA", (string)Assert.Single(log.Rpc("sp_BiacteriaSetup"))["bacterianame"]);
        var growth = Assert.Single(log.Rpc("sp_TestReqBacterialUpdate"));
        Assert.Equal(("KLEBSIELLA", "HEAVY"), ((string)growth["isolated_bacteria"], (string)growth["growth_pattern"]));
    }

    [Theory]
    [InlineData("api/DatatypeInsert", "sp_DatatypeInsert")]
    [InlineData("api/DatatypeUpdate", "sp_DatatypeUpdate")]
    [InlineData("api/Datatype1Insert", "sp_Datatype1Insert")]
    [InlineData("api/Datatype1Update", "sp_Datatype1Update")]
    public void DataTypesAreSavedWithTheirProcedure(string path, string procedure)
    {
        var log = SqlLog.Start();
        // One body fits all four routes. id is sent, but only sn and datatype are checked.
        Assert.Equal(HttpStatusCode.OK, Api.Post(path, new { sn = 101, id = 7, datatype = "NUMERIC" }).StatusCode);
        var call = Assert.Single(log.Rpc(procedure));
        Assert.Equal((101, "NUMERIC"), ((int)call["sn"], (string)call["datatype"]));
    }

    [Fact]
    public void LabDetailsOfAServiceAreReadAndSaved()
    {
        var detail = Assert.Single(Api.Get("api/GetLabDetail?servid=1005").Json().AsArray());
        // maxyear is read as a float.
        Assert.Equal(("HAEMOGLOBIN", "g/dl", 99f), ((string)detail["particular"], (string)detail["unit"], (float)detail["maxyear"]));

        var log = SqlLog.Start();
        // minday and cal_number are fractional, and age is a bool. The insert keeps cal_number as
        // the double 1.25.
        Api.Post("api/LabDetailInsert", new { servid = 1005, particular = "PCV", minday = 0.5, age = true, cal_number = 1.25 });
        var insert = Assert.Single(log.Rpc("sp_LabDetailInsert"));
        Assert.Equal(("PCV", 1005, true, 1.25), ((string)insert["particular"], (int)insert["servid"], (bool)insert["age"], (double)insert["cal_number"]));
    }

    [Fact]
    public void LabServicesAreSearched()
    {
        var service = Assert.Single(Api.Get("api/ServiceForLabSelect?search=cbc").Json().AsArray());
        // ratea keeps its fraction as a decimal, and patho is a bool.
        Assert.Equal((1005, "CBC", 450.5m, 41, 42, true),
            ((int)service["servid"], (string)service["servname"], (decimal)service["ratea"], (int)service["ac_code"], (int)service["disc_code"], (bool)service["patho"]));
        // A search that matches no lab service answers an empty array.
        Assert.Empty(Api.Get("api/ServiceForLabSelect?search=xray").Json().AsArray());
    }

    [Fact]
    public void RadiologyTemplateIsDeletedBySn()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/deleteReportTemplate", new { sn = 12 }).StatusCode);
        Assert.Equal(12, (int)Assert.Single(log.Rpc("sp_DeleteReportTemplateBySn"))["sn"]);
    }

    [Fact]
    public void InstallCreatesEachLaboratoryProcedureAndLogsIt()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/ModifyStructure/Laboratory/All").StatusCode);
        // Batches are the raw SQL texts sent, not procedure calls.
        var batches = log.Batches();
        string[] procedures = { "sp_DatatypeInsert", "sp_DatatypeUpdate", "sp_Datatype1Insert", "sp_Datatype1Update", "sp_ServiceSelectForLab",
            "sp_datatypeSelect", "sp_datatype1SelectById", "sp_LabDetailGet", "sp_LabDetailInsert", "sp_LabDetailUpdate" };
        foreach (var procedure in procedures)
        {
            // A batch counts as creating the procedure when it starts with create, ignoring case
            // and leading space, and contains the name with a space on each side. A longer name
            // that only begins with it does not match.
            Assert.Contains(batches, b => b.TrimStart().StartsWith("create", StringComparison.OrdinalIgnoreCase) && b.Contains(" " + procedure + " "));
            // Each procedure also needs a history insert in which its quoted name is followed by
            // 1.
            Assert.Contains(batches, b => b.StartsWith("insert into modifyStructureHistory") && b.Contains("'" + procedure + "', 1,"));
        }
    }
}
