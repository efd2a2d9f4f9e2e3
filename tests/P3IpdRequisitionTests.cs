/*
 * IPD requisition routes are checked against the SQL log. A form saves one master call and one
 * detail call per medicine, and a form without a date is refused before any SQL runs. A user's
 * draft lines are turned into a requisition, and medicine instructions are saved and listed.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P3, the IPD requisition of medicines and services, and the medicine instructions.</summary>
public class P3IpdRequisitionTests
{
    /// <summary>
    /// The form's wardname is expected in the master's particular parameter. Each detail call
    /// repeats the master's req_no, in the same order the medicines were posted.
    /// </summary>
    [Fact]
    public void RequisitionFormSavesTheMasterWithTheWardThenOneLinePerMedicine()
    {
        var log = SqlLog.Start();
        var response = Api.Post("api/IpdRequisitonForm", new
        {
            pcode = "P-88", ddate = "2024-01-02", pname = "SITA SHARMA", patno = "IP-12", bedno = "B-4", wardname = "WARD A", req_no = "R-0001",
            details = new[] { new { md_code = 501, qty = 2 }, new { md_code = 502, qty = 6 } },
        });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var master = Assert.Single(log.Rpc("sp_IpdRequisitionMaster"));
        Assert.Equal(("WARD A", "IP-12", "R-0001"), ((string)master["particular"], (string)master["patno"], (string)master["req_no"]));
        // The indexer returns null both for a missing parameter and for one sent as null, so this
        // passes in either case.
        Assert.Null(master["dob"]);
        Assert.Equal(new[] { (501, 2, "R-0001"), (502, 6, "R-0001") },
            log.Rpc("sp_IpdRequisitionDetialInsert").Select(d => ((int)d["md_code"], (int)d["qty"], (string)d["req_no"])));
    }

    [Fact]
    public void ARequisitionWithoutADateIsRefused()
    {
        var log = SqlLog.Start();
        var response = Api.Post("api/IpdRequisitonForm", new { pname = "SITA SHARMA", req_no = "R-0002", details = new[] { new { md_code = 501, qty = 2 } } });
        // Without ddate the answer must be 500 with status false. The log must also hold no calls
        // at all, so not even the master may be written.
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.False((bool)response.Json()["status"]);
        Assert.Empty(log.Calls());
    }

    /// <summary>
    /// Four requests are chained: a draft line for user 3, its listing, the master, and a detail
    /// call that carries only req_no and userid. The listing must add the generic name PARACETAMOL,
    /// which the draft post never sent.
    /// </summary>
    [Fact]
    public void DraftLinesOfAUserBecomeTheRequisitionsLines()
    {
        var log = SqlLog.Start();
        Api.Post("api/TempIpdRequisitionDetailNew", new { md_code = 501, qty = 2, userid = 3, prodname = "CETAMOL 500", s_price = 1.5, genid = 8 });
        var draft = Assert.Single(Api.Get("api/TempIpdRequisitionDetailSelect?userid=3").Json().AsArray());
        Api.Post("api/IpdRequisitionInsertNew", new { req_no = "R-0003", ddate = "2024-01-02", userid = 3, ipdno = 12, hospid = 77, type = "IPD" });
        Api.Post("api/IpdRequisitionDetailNew", new { req_no = "R-0003", userid = 3 });
        Assert.Equal(("PARACETAMOL", 1.5), ((string)draft["generic"], (double)draft["s_price"]));
        Assert.Equal(8, (int)Assert.Single(log.Rpc("sp_TempIpdRequisitionDetailNew"))["genid"]);
        var master = Assert.Single(log.Rpc("sp_IpdRequisitionInsertNew"));
        Assert.Equal((12, 77), ((int)master["ipdno"], (int)master["hospid"]));
        Assert.Equal("R-0003", (string)Assert.Single(log.Rpc("sp_IpdRequisitionDetailNew"))["req_no"]);
    }

    [Fact]
    public void MedicineInstructionsAreSavedAndListed()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/MedicineInstruction", new { md_code = 501, instruction = "AFTER MEAL" }).StatusCode);
        var listed = Assert.Single(Api.Get("api/MedicineInstruction").Json().AsArray());
        var sent = Assert.Single(log.Rpc("sp_medicine_instruction_Insert"));
        Assert.Equal((501, "AFTER MEAL"), ((int)sent["md_code"], (string)sent["instruction"]));
        Assert.Single(log.Rpc("sp_medicine_instructionSelect"));
        // Besides the posted md_code and instruction, the listed row must carry sn 1.
        Assert.Equal((1, 501, "AFTER MEAL"), ((int)listed["sn"], (int)listed["md_code"], (string)listed["instruction"]));
    }
}
