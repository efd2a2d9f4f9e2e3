/*
 * Checks the HMIS card and register routes in bulk. Three tables pair each route with its
 * procedure. The look-ups are called with a hospital number, one shared card is posted to every
 * insert and update route, and the registers are called with a day range. Each bulk test compares
 * the whole log with its table in order, so every route must make exactly one procedure call.
 * Separate tests cover one card in detail, a card posted without dates, and the install of the
 * HMIS tables and procedures.
 */
using System.Net;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P6: the clinical cards and registers of HMIS, and the install of their tables and procedures.</summary>
public class P6CardsTests
{
    [Fact]
    public void ChildHealthCardInsertPassesTheCardToItsProcedure()
    {
        var log = SqlLog.Start();
        // weight_gram keeps its fraction, 2750.5, ward is sent as text and refid as an int.
        var response = Api.Post("api/HMIS/ChildHealthCardInsert", new { hospid = 77, ddate = "2024-07-20", weight_gram = 2750.5, mother_name = "GITA", ward = "3", refid = 9 });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var card = Assert.Single(log.Rpc("sp_ChildHealthCardInsert"));
        Assert.Equal((77, "GITA", "3", 9, 2750.5), ((int)card["hospid"], (string)card["mother_name"], (string)card["ward"], (int)card["refid"], (double)card["weight_gram"]));
        // StartsWith checks only the day, whatever time part follows it.
        Assert.StartsWith("2024-07-20", (string)card["ddate"]);
    }

    [Fact]
    public void ChildHealthCardGetAnswersTheCardsOfTheHospitalNumber()
    {
        var cards = Api.Get("api/HMIS/ChildHealthCardGet?hospid=501").Json().AsArray();
        // cards[0] is the card that Assert.Single has just confirmed is the only one.
        Assert.Equal(("SITA", 2900.0), ((string)Assert.Single(cards)["mother_name"], (double)cards[0]["weight_gram"]));
        // A hospital number with no card answers an empty array rather than an error.
        Assert.Empty(Api.Get("api/HMIS/ChildHealthCardGet?hospid=502").Json().AsArray());
    }

    // each route of the cards and registers, with the procedure it calls
    private static readonly (string route, string procedure)[] LookUps =
    {
        ("api/HMIS/ChildHealthCardGet", "sp_ChildHealthCardGet"),
        ("api/HMIS/ChildManagementGet", "sp_ChildManagementGet"),
        ("api/HMIS/ChildVaccineGet", "sp_ChildVaccineGet"),
        ("api/HMIS/ChildVaccineEffectGet", "sp_ChildVaccineEffectGet"),
        ("api/HMIS/ChildIntakeInfoGet", "sp_ChildIntakeInfoGet"),
        ("api/HMIS/ChildNutritionGet", "sp_ChildNutritionGet"),
        ("api/HMIS/ChildVaccineDetailsGet", "sp_ChildVaccineDetailsGet"),
        ("api/HMIS/DefaulterInfoGet", "sp_DefaulterInfoGet"),
        ("api/HMIS/FaceSheetDetailsGet", "sp_FaceSheetDetailsGet"),
        ("api/HMIS/FaceSheetTreatmentDetailsGet", "sp_FaceSheetTreatmentDetailsGet"),
        ("api/HMIS/HealthCardSelectByHospid", "sp_HealthServiceCardGet"),
        ("api/HMIS/IMAMChildAdmissionGet", "sp_ImamChildGet"),
        ("api/HMIS/ChildVaccineandDischargeGet", "sp_ImamChildDetailsGet"),
        ("api/HMIS/LabRequestGet", "sp_LabRequestGet"),
        ("api/HMIS/MVAAbortionGet", "sp_MVAAbortionGet"),
        ("api/HMIS/PrevPregDetailsGet", "sp_PreviousPregnancyDetailsGet"),
        ("api/HMIS/LabTestGet", "sp_LabTestGet"),
        ("api/HMIS/PregnancyDetailsGet", "sp_PregnancyDetailsGet"),
        ("api/HMIS/ChildbirthDetailsGet", "sp_ChildbirthDetailsGet"),
        ("api/HMIS/PNCDetailsGet", "sp_PNCDetailsGet"),
        ("api/HMIS/AbortionDetailsGet", "sp_AbortionDetailsGet"),
        ("api/HMIS/MedicalAbortionGet", "sp_MedicalAbortionGet"),
        ("api/HMIS/AbortionFollowupGet", "sp_AbortionFollowupGet"),
        ("api/HMIS/PACDetailsGet", "sp_PACDetailsSelctByHospid"),
        ("api/HMIS/ReferSlipGet", "sp_ReferSlipGet"),
        ("api/HMIS/ReferReturnSlipGet", "sp_ReferReturnSlipGet"),
        ("api/HMIS/SecondTrimesterAbortionGet", "sp_SecondTrimesterAbortionGet"),
        ("api/HMIS/MisoprostolDosesGet", "sp_MisoprostolDosesGet"),
    };
    /// <summary>
    /// These insert and update routes are posted in table order. Several map to procedures named
    /// unlike the route, such as HealthCardInsert to sp_HealthServiceCardInsert.
    /// </summary>
    private static readonly (string route, string procedure)[] Posts =
    {
        ("api/HMIS/ChildHealthCardInsert", "sp_ChildHealthCardInsert"),
        ("api/HMIS/ChildManagementInsert", "sp_ChildManagementInsert"),
        ("api/HMIS/ChildVaccineInsert", "sp_ChildVaccineInsert"),
        ("api/HMIS/ChildVaccineEffectInsert", "sp_ChildVaccineEffectInsert"),
        ("api/HMIS/ChildIntakeInfoInsert", "sp_ChildIntakeInfoInsert"),
        ("api/HMIS/ChildIntakeInfoUpdate", "sp_ChildIntakeInfoUpdate"),
        ("api/HMIS/ChildNutritionInsert", "sp_ChildNutritionInsert"),
        ("api/HMIS/ChildVaccineDetailsInsert", "sp_ChildVaccineDetailsInsert"),
        ("api/HMIS/ChildVaccineDetailsUpdate", "sp_ChildVaccineDetailsUpdate"),
        ("api/HMIS/DefaulterInfoInsert", "sp_DefaulterInfoInsert"),
        ("api/HMIS/DefaulterInfoUpdate", "sp_DefaulterInfoUpdate"),
        ("api/HMIS/FaceSheetInsert", "sp_FaceSheetInsert"),
        ("api/HMIS/FaceSheetTreatmentInsert", "sp_FaceSheetTreatmentInsert"),
        ("api/HMIS/HealthCardInsert", "sp_HealthServiceCardInsert"),
        ("api/HMIS/IMAMChildAdmissionInsert", "sp_ImamChildInsert"),
        ("api/HMIS/ChildVaccineandDischargeInsert", "sp_ImamChildDetailsInsert"),
        ("api/HMIS/ChildVaccineandDischargeUpdate", "sp_ImamChildDetailsUpdate"),
        ("api/HMIS/LabRequestInsert", "sp_LabRequestInsert"),
        ("api/HMIS/LabRequestUpdate", "sp_LabRequestUpdate"),
        ("api/HMIS/MVAAbortionInsert", "sp_MVAAbortionInsert"),
        ("api/HMIS/MVAAbortionUpdate", "sp_MVAAbortionUpdate"),
        ("api/HMIS/PrevPregDetailsInsert", "sp_PreviousPregnancyDetailsInsert"),
        ("api/HMIS/LabTestInsert", "sp_LabTestInsert"),
        ("api/HMIS/PregnancyDetailsInsert", "sp_PregnancyDetailsInsert"),
        ("api/HMIS/ChildbirthDetailsInsert", "sp_ChildbirthDetailsInsert"),
        ("api/HMIS/ChildBirthDetailsUpdate", "sp_ChildBirthDetailsUpdate"),
        ("api/HMIS/PNCDetailsInsert", "sp_PNCDetailsInsert"),
        ("api/HMIS/AbortionDetailsInsert", "sp_AbortionDetailsInsert"),
        ("api/HMIS/AbortionDetailsUpdate", "sp_AbortionDetailsUpdate"),
        ("api/HMIS/MedicalAbortionInsert", "sp_MedicalAbortionInsert"),
        ("api/HMIS/MedicalAbortionUpdate", "sp_MedicalAbortionUpdate"),
        ("api/HMIS/AbortionFollowupInsert", "sp_AbortionFollowupInsert"),
        ("api/HMIS/AbortionFollowupUpdate", "sp_AbortionFollowupUpdate"),
        ("api/HMIS/OpdRegisterInsertUpdate", "sp_HMISOpdRegisterInsertUpdate"),
        ("api/HMIS/PACDetailsInsert", "sp_PACDetailsInsert"),
        ("api/HMIS/PACDetailsUpdate", "sp_PACDetailsUpdate"),
        ("api/HMIS/ReferSlipInsert", "sp_ReferSlipInsert"),
        ("api/HMIS/ReferReturnSlipInsert", "sp_ReferReturnSlipInsert"),
        ("api/HMIS/SecondTrimesterAbortionInsert", "sp_SecondTrimesterAbortionInsert"),
        ("api/HMIS/SecondTrimesterAbortionUpdate", "sp_SecondTrimesterAbortionUpdate"),
        ("api/HMIS/MisoprostolDosesInsert", "sp_MisoprostolDosesInsert"),
        ("api/HMIS/MisoprostolDosesUpdate", "sp_MisoprostolDosesUpdate"),
    };
    /// <summary>
    /// Registers take init and final instead of a hospid, and some call procedures named quite
    /// unlike their route.
    /// </summary>
    private static readonly (string route, string procedure)[] Registers =
    {
        ("api/HMIS/VaccineDetailsRegister", "sp_VaccineDetailsRegister"),
        ("api/HMIS/TDDetailsRegister", "sp_td_details"),
        ("api/HMIS/ChildVaccineEffectRegister", "sp_ChildVaccineEffectRegister"),
        ("api/HMIS/MasterRegister", "sp_JanaswasthaReport"),
        ("api/HMIS/MasterPatientRegister", "sp_JanaswasthaPatient"),
        ("api/HMIS/MasterServiceTypeRegister", "sp_JanaswasthaServiceType"),
        ("api/HMIS/OpdRegisterSelect", "sp_HMISOpdRegisterSelect"),
        ("api/HMIS/EthinicReport", "sp_HMISEthinicReport"),
        ("api/HMIS/ProbableTuberculosisReport", "sp_ProbableTuberculosisReport"),
        ("api/HMIS/FreeServiceReport", "sp_HMISFreeServiceReport"),
    };

    [Fact]
    public void EveryCardLookUpCallsItsProcedureWithTheHospitalNumber()
    {
        var log = SqlLog.Start();
        // Every look-up must answer 200. Assert.All reports each route that fails.
        Assert.All(LookUps, l => Assert.Equal(HttpStatusCode.OK, Api.Get(l.route + "?hospid=41").StatusCode));
        // The log must hold one call per route, in table order, each with hospid 41 as an int. An
        // extra or missing call anywhere breaks the comparison.
        Assert.Equal(LookUps.Select(l => (l.procedure, 41)), log.Calls().Select(c => ((string)c["rpc"], (int)c["params"]["hospid"])));
    }

    [Fact]
    public void EveryCardInsertAndUpdateCallsItsProcedureWithThePostedCard()
    {
        var log = SqlLog.Start();
        // One card object serves every post route and carries the date fields those routes read,
        // since a card sent without its dates is refused.
        var card = new
        {
            hospid = 42, ddate = "2024-07-20", contact_date = "2024-07-20", contacted_date = "2024-07-20", discharge_date = "2024-07-20",
            followup_date = "2024-07-20", investigator_date = "2024-07-20", last_menstruation = "2024-07-20", return_date = "2024-07-20",
            sample_date = "2024-07-20", service_date = "2024-07-20", start_date = "2024-07-20", vaccine_date = "2024-07-20",
        };
        Assert.All(Posts, p => Assert.Equal(HttpStatusCode.OK, Api.Post(p.route, card).StatusCode));
        // Each post must reach its procedure once, in table order, with hospid 42.
        Assert.Equal(Posts.Select(p => (p.procedure, 42)), log.Calls().Select(c => ((string)c["rpc"], (int)c["params"]["hospid"])));
    }

    [Fact]
    public void EveryRegisterCallsItsProcedureWithTheDateRangeAsInitAndFinal()
    {
        var log = SqlLog.Start();
        Assert.All(Registers, r => Assert.Equal(HttpStatusCode.OK, Api.Get(r.route + "?init=2024-07-16&final=2024-08-15").StatusCode));
        // Both ends of the range arrive as midnight timestamps, for every register in table order.
        Assert.Equal(Registers.Select(r => (r.procedure, "2024-07-16T00:00:00", "2024-08-15T00:00:00")),
            log.Calls().Select(c => ((string)c["rpc"], (string)c["params"]["init"], (string)c["params"]["final"])));
    }

    [Fact]
    public void CardWithoutItsDatesIsRefusedWithTheReason()
    {
        // Only hospid is posted, so the card has no dates.
        var response = Api.Post("api/HMIS/ChildHealthCardInsert", new { hospid = 5 });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        // The reason is read from message here, while the sales routes report theirs under error.
        Assert.Contains("SqlDateTime overflow", (string)response.Json()["message"]);
    }

    [Fact]
    public void InstallCreatesTheHmisProceduresAndRecordsEachStep()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/ModifyStructure/HMIS/All").StatusCode);
        var batches = log.Batches();
        // The table check ignores case, but the procedure check matches exact text, including the
        // two spaces after CREATE proc.
        Assert.Contains(batches, b => b.Contains("create table ReferSlip", StringComparison.OrdinalIgnoreCase));
        Assert.Contains(batches, b => b.Contains("CREATE proc  sp_VaccineDetailsRegister @init datetime , @final datetime"));
        // History rows are the batches that insert into modifyStructureHistory.
        var history = batches.Where(b => b.StartsWith("insert into modifyStructureHistory")).ToList();
        // A history row names the procedure, then 1, getdate(), Success and the route it serves.
        Assert.Contains(history, h => h.Contains("'sp_ChildHealthCardInsert', 1, getdate(), 'Success','api/HMIS/ChildHealthCardInsert',560"));
        // Every history row must record 1 and Success.
        Assert.All(history, h => Assert.Contains(", 1, getdate(), 'Success'", h));
    }
}
