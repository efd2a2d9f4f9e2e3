// The insurers' openIMIS FHIR R4 servers: SSF (/ssf/) and HIB (/hib/), each under
// api/api_fhir_r4/. A patient is known when the identifier is all digits; everything an answer
// holds is computed from that identifier (names, amounts, bookings, employers, caps).
using System.Text;
using System.Text.Json.Nodes;

/// <summary>
/// Imitates both insurers' FHIR paths from the identifier alone and keeps nothing posted to it, so
/// a claim booked through BookingService never shows up in the later booking history, and a read of
/// Claim/{id} answers a claim for any id, whereas a FHIR server answers 404 for a resource it does
/// not hold.
/// </summary>
public static class Insurance
{
    const string Hib = "https://hib.gov.np/fhir/FHIE+extension+Profile+";
    const string RegistrationDate = "https://openimis.atlassian.net/wiki/spaces/OP/pages/960331779/FHIR+extension+registrationDate";

    public static void Map(WebApplication app)
    {
        foreach (string system in new[] { "ssf", "hib" })
        {
            string api = $"/{system}/api/api_fhir_r4/";
            app.MapGet(api + "Patient", (string identifier) => PatientBundle(system, identifier ?? ""));
            app.MapPost(api + "CoverageEligibilityRequest", async (HttpRequest request) => CoverageEligibility(await Body(request)));
            app.MapPost(api + "EligibilityRequest", async (HttpRequest request) => Eligibility(await Body(request)));
            app.MapPost(api + "BookingService", async (HttpRequest request) => Booking(await Body(request)));
            app.MapPost(api + "attachments", async (HttpRequest request) =>
                Results.Json(new JsonObject { ["claim"] = (string)(await Body(request))?["claim"], ["status"] = "received" }));
            app.MapGet(api + "ItemAndServiceList", () => PriceList(system));
            app.MapGet(api + "Claim/{id}", (string id) => Results.Json(new JsonObject
            {
                ["resourceType"] = "Claim", ["id"] = id, ["use"] = "claim", ["created"] = DateTime.Today.ToString("yyyy-MM-dd"),
            }));
            app.MapPost(api + "Request", async (HttpRequest request) => BookingHistory(await Body(request)));
            app.MapGet(api + "Employee/{id}", (string id) => Employee(id));
            app.MapGet(api + "cap-validation", (string CHFID) => CapValidation(CHFID ?? ""));
            // photos and other files the Patient resource points at
            app.MapGet(api + "{**file}", (string file) => file.EndsWith(".jpg") || file.EndsWith(".png")
                ? Results.Bytes(Encoding.UTF8.GetBytes("image " + file.TrimStart('/')), "image/jpeg")
                : Results.NotFound());
        }
    }

    /// <summary>
    /// A body that is not valid JSON throws here, so the request ends in a server error, whereas a
    /// FHIR server answers unparseable content with 400 and an OperationOutcome.
    /// </summary>
    static async Task<JsonNode> Body(HttpRequest request) => await JsonNode.ParseAsync(request.Body);

    static bool Known(string id) => id.Length > 0 && id.All(char.IsDigit);

    static int DigitSum(string id) => id.Sum(c => c - '0');

    static string PatientOf(JsonNode body) => ((string)body?["patient"]?["reference"] ?? "").Replace("Patient/", "");

    static IResult NotFound(string id) => Results.Json(new JsonObject
    {
        ["resourceType"] = "OperationOutcome",
        ["issue"] = new JsonArray(new JsonObject { ["severity"] = "error", ["details"] = new JsonObject { ["text"] = $"Patient {id} not found" } }),
    }, statusCode: 404);

    static JsonObject Extension(string url, string value) => new JsonObject { ["url"] = url, ["valueString"] = value };

    static IResult PatientBundle(string system, string identifier)
    {
        var bundle = new JsonObject { ["resourceType"] = "Bundle", ["type"] = "searchset", ["total"] = 0 };
        if (!Known(identifier)) return Results.Json(bundle);
        var extensions = new JsonArray(Extension(RegistrationDate, "2020-01-" + (10 + DigitSum(identifier) % 18)));
        if (system == "hib")
        {
            extensions.Add(Extension(Hib + "FSP", "FSP" + identifier[..Math.Min(3, identifier.Length)]));
            extensions.Add(Extension(Hib + "District", "District " + identifier[^1]));
        }
        bundle["total"] = 1;
        bundle["entry"] = new JsonArray(new JsonObject
        {
            ["fullUrl"] = $"Patient/P{identifier}",
            ["resource"] = new JsonObject
            {
                ["resourceType"] = "Patient",
                ["id"] = "P" + identifier,
                ["identifier"] = new JsonArray(new JsonObject { ["use"] = "usual", ["value"] = "P" + identifier },
                    new JsonObject { ["use"] = "official", ["value"] = identifier }),
                ["name"] = new JsonArray(new JsonObject { ["use"] = "usual", ["family"] = "Family" + identifier, ["given"] = new JsonArray("Given" + identifier) }),
                ["birthDate"] = "1985-06-15",
                ["gender"] = DigitSum(identifier) % 2 == 0 ? "female" : "male",
                ["address"] = new JsonArray(new JsonObject { ["text"] = "Ward " + identifier[^1] + ", Kathmandu" }),
                ["telecom"] = new JsonArray(new JsonObject { ["system"] = "phone", ["value"] = "98" + identifier.PadLeft(8, '0')[^8..] },
                    new JsonObject { ["system"] = "email", ["value"] = identifier + "@patients.example" }),
                ["photo"] = new JsonArray(new JsonObject { ["creation"] = "2020-01-01", ["url"] = $"photos/{identifier}.jpg" }),
                ["extension"] = extensions,
            },
        });
        return Results.Json(bundle);
    }

    // one insurance per scheme: medical treatment (used money from the identifier) and accident
    static IResult CoverageEligibility(JsonNode body)
    {
        string id = PatientOf(body);
        if (!Known(id)) return NotFound(id);
        int used = int.Parse(id[^Math.Min(3, id.Length)..]) * 10;
        var insurance = new JsonArray();
        foreach (var (scheme, allowed, usedMoney) in new[] { ("Medical Treatment", 100000, used), ("Accident", 700000, 0) })
        {
            insurance.Add(new JsonObject
            {
                ["extension"] = new JsonArray(Extension("https://ssf.gov.np/scheme/" + scheme.Split(' ')[0].ToLower(), scheme),
                    Extension("OPDBalance", (allowed - usedMoney).ToString("0.00")), Extension("IPDBalance", allowed.ToString("0.00"))),
                ["inforce"] = true,
                ["item"] = new JsonArray(new JsonObject
                {
                    ["category"] = new JsonObject { ["text"] = scheme },
                    ["benefit"] = new JsonArray(new JsonObject
                    {
                        ["allowedMoney"] = new JsonObject { ["value"] = allowed.ToString("0.00") },
                        ["usedMoney"] = new JsonObject { ["value"] = usedMoney.ToString("0.00") },
                    }),
                }),
            });
        }
        return Results.Json(new JsonObject { ["resourceType"] = "CoverageEligibilityResponse", ["insurance"] = insurance });
    }

    static IResult Eligibility(JsonNode body)
    {
        string id = PatientOf(body);
        if (!Known(id)) return NotFound(id);
        return Results.Json(new JsonObject
        {
            ["resourceType"] = "EligibilityResponse",
            ["extension"] = new JsonArray(Extension(Hib + "FSP", "FSP" + id[..Math.Min(3, id.Length)])),
            ["insurance"] = new JsonArray(new JsonObject
            {
                ["benefitBalance"] = new JsonArray(new JsonObject
                {
                    ["category"] = new JsonObject { ["text"] = "medical" },
                    ["financial"] = new JsonArray(new JsonObject
                    {
                        ["allowedMoney"] = new JsonObject { ["value"] = "100000.00" },
                        ["usedMoney"] = new JsonObject { ["value"] = (DigitSum(id) * 100).ToString("0.00") },
                    }),
                }),
                ["contract"] = new JsonObject { ["reference"] = "Contract/C" + id },
                ["extension"] = new JsonArray(new JsonObject { ["url"] = "scheme", ["valueDecimal"] = "1", ["valueString"] = "HIB Basic" }),
            }),
        });
    }

    // a claim is booked when it names a known patient, an invoice and an amount above zero
    static IResult Booking(JsonNode body)
    {
        string patient = (string)body?["Patient"] ?? "";
        string invoice = (string)body?["client_invoice_no"] ?? "";
        decimal amount = body?["bookedAmount"]?.GetValue<decimal>() ?? 0;
        string error = !Known(patient) ? $"Patient '{patient}' not found" : invoice == "" ? "client_invoice_no is required"
            : amount <= 0 ? "bookedAmount must be above zero" : null;
        if (error != null) return Results.Json(new JsonObject { ["success"] = 0, ["msg"] = error }, statusCode: 400);
        return Results.Json(new JsonObject
        {
            ["success"] = 1, ["msg"] = "Booked", ["bookingId"] = $"BK-{(string)body["client_claim_id"]}-{invoice}", ["bookedAmount"] = amount,
        });
    }

    static IResult PriceList(string system) => Results.Json(new JsonObject
    {
        ["resourceType"] = "ItemAndServiceList",
        ["items"] = new JsonArray(
            new JsonObject { ["code"] = "PAR500", ["name"] = "Paracetamol 500mg", ["price"] = "2.50", ["type"] = "D", ["validity_from"] = "2023-07-17" },
            new JsonObject { ["code"] = "AMX250", ["name"] = "Amoxicillin 250mg", ["price"] = "8.00", ["type"] = "D", ["validity_from"] = "2023-07-17" }),
        ["services"] = new JsonArray(
            new JsonObject { ["code"] = system.ToUpper() + "OPD", ["name"] = "OPD consultation", ["price"] = "500.00", ["type"] = "S", ["validity_from"] = "2023-07-17T00:00:00" }),
    });

    static IResult BookingHistory(JsonNode body)
    {
        string chfid = (string)body?["payload"]?["chfid"] ?? "";
        if ((string)body?["payload"]?["cmd_action"] != "action.bookingHistory" || !Known(chfid))
            return Results.Json(new JsonObject { ["success"] = 0, ["msg"] = "Unknown request" }, statusCode: 400);
        var data = new JsonArray();
        for (int i = 1; i <= 2; i++)
        {
            data.Add(new JsonObject
            {
                ["scheme"] = "Medical Treatment", ["chfid"] = chfid, ["subProduct"] = i == 1 ? "OPD" : "IPD",
                ["booked"] = (DigitSum(chfid) * 100 * i).ToString("0.00"), ["booked_by"] = "hospital",
                ["date"] = $"2024-01-{10 + i}T10:00:00", ["clientClaimId"] = $"CLM-{chfid}-{i}", ["clientInvoiceNumber"] = $"INV-{chfid}-{i}",
            });
        }
        return Results.Json(new JsonObject { ["resourceType"] = "Response", ["success"] = 1, ["msg"] = "", ["response"] = new JsonObject { ["data"] = data } });
    }

    // the patient's employers: one per digit group of the identifier that is not all zeros, at most two
    static IResult Employee(string id)
    {
        if (!Known(id)) return NotFound(id);
        var company = new JsonArray();
        foreach (string part in new[] { id[..(id.Length / 2)], id[(id.Length / 2)..] }.Where(p => p.Trim('0').Length > 0))
        {
            company.Add(new JsonArray(new JsonObject
            {
                ["fullUrl"] = "Organization/E" + part, ["E_SSID"] = "E" + part, ["name"] = "Employer " + part, ["status"] = "active",
            }));
        }
        return Results.Json(new JsonObject { ["resourceType"] = "Employee", ["CHFID"] = id, ["id"] = "P" + id, ["company"] = company });
    }

    static IResult CapValidation(string chfid)
    {
        if (!Known(chfid)) return NotFound(chfid);
        int used = DigitSum(chfid) % 10;
        return Results.Json(new JsonObject
        {
            ["resourceType"] = "CapValidation",
            ["type"] = "searchset",
            ["entries"] = new JsonArray(
                new JsonObject { ["Code"] = "PAR500", ["Name"] = "Paracetamol 500mg", ["CapQtyPeriod"] = 10, ["CapQrstPeriod"] = 30, ["itemserv"] = "I", ["QtyUsed"] = used, ["QtyRemain"] = 10 - used },
                new JsonObject { ["Code"] = "OPD", ["Name"] = "OPD consultation", ["CapQtyPeriod"] = null, ["CapQrstPeriod"] = 365, ["itemserv"] = "S", ["QtyUsed"] = 1, ["QtyRemain"] = null }),
        });
    }
}
