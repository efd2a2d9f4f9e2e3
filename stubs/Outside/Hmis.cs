// HMIS / DHIS2 (hmis.gov.np) stand-in: the two paths the back end calls under its hmis_api_url
// setting (src/Web.config): POST dataValueSets (the monthly reports) answers an import summary
// counting the data values received, GET dataSets (api/dataSets) answers a page of data sets.
// Both need Basic credentials, as DHIS2 does; any user and password are taken.
using System.Text;
using System.Text.Json.Nodes;

public static class Hmis
{
    // the data sets that the back end names (its reports' dataSet and HMISDataList.datasetname)
    private static readonly (string id, string displayName)[] DataSets =
    {
        ("CjuEkVeLgsT", "Hospital services"),
        ("jZ0ClbXLtgz", "Laboratory services"),
        ("w3gqKS2FQO4", "ART_regimens"),
    };

    public static void Map(WebApplication app)
    {
        app.MapPost("/hmis/api/dataValueSets", async (HttpRequest request) =>
        {
            if (User(request) == null) return Unauthorized();
            JsonObject set;
            try { set = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) as JsonObject; }
            catch (System.Text.Json.JsonException) { set = null; }
            if (set == null) return Results.Json(new JsonObject { ["httpStatus"] = "Bad Request", ["httpStatusCode"] = 400, ["status"] = "ERROR", ["message"] = "Invalid JSON payload" }, statusCode: 400);

            // a value is imported when it names its data element and has a value, under a
            // period and an organisation unit; the others are ignored with a conflict each
            var conflicts = new JsonArray();
            int imported = 0, ignored = 0;
            bool headerOk = !string.IsNullOrEmpty((string)set["period"]) && !string.IsNullOrEmpty((string)set["orgUnit"]);
            foreach (var value in set["dataValues"] as JsonArray ?? new JsonArray())
            {
                string element = (string)value?["dataElement"];
                string reason = !headerOk ? "Period or org unit not specified"
                    : string.IsNullOrEmpty(element) ? "Data element not found or not accessible"
                    : string.IsNullOrEmpty((string)value["value"]) ? "Data value or comment not specified"
                    : null;
                if (reason == null) { imported++; continue; }
                ignored++;
                conflicts.Add(new JsonObject { ["object"] = element ?? "", ["value"] = reason });
            }
            return Results.Json(new JsonObject
            {
                ["responseType"] = "ImportSummary",
                ["status"] = ignored == 0 ? "SUCCESS" : "WARNING",
                ["description"] = "Import process completed successfully",
                ["importCount"] = new JsonObject { ["imported"] = imported, ["updated"] = 0, ["ignored"] = ignored, ["deleted"] = 0 },
                ["conflicts"] = conflicts,
                ["dataSetComplete"] = (string)set["completeDate"] ?? "false",
            });
        });

        app.MapGet("/hmis/api/dataSets", (HttpRequest request) =>
        {
            if (User(request) == null) return Unauthorized();
            int page = int.TryParse(request.Query["page"], out int p) && p > 0 ? p : 1;
            int pageSize = int.TryParse(request.Query["pageSize"], out int s) && s > 0 ? s : 50;
            int pageCount = Math.Max(1, (DataSets.Length + pageSize - 1) / pageSize);
            var list = new JsonArray();
            foreach (var d in DataSets.Skip((page - 1) * pageSize).Take(pageSize))
                list.Add(new JsonObject { ["id"] = d.id, ["displayName"] = d.displayName });
            var pager = new JsonObject { ["page"] = page, ["pageCount"] = pageCount, ["total"] = DataSets.Length, ["pageSize"] = pageSize };
            if (page > 1) pager["prevPage"] = $"{request.Scheme}://{request.Host}{request.Path}?page={page - 1}";
            if (page < pageCount) pager["nextPage"] = $"{request.Scheme}://{request.Host}{request.Path}?page={page + 1}";
            return Results.Json(new JsonObject { ["pager"] = pager, ["dataSets"] = list });
        });
    }

    // the user name of the request's Basic credentials, or null without them
    private static string User(HttpRequest request)
    {
        string header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
        try
        {
            string pair = Encoding.ASCII.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            int colon = pair.IndexOf(':');
            return colon > 0 ? pair.Substring(0, colon) : null;
        }
        catch (FormatException) { return null; }
    }

    private static IResult Unauthorized() => Results.Json(new JsonObject
    {
        ["httpStatus"] = "Unauthorized", ["httpStatusCode"] = 401, ["status"] = "ERROR",
        ["message"] = "Unauthorized",
    }, statusCode: 401);
}
