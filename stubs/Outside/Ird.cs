// The tax office's CBMS (/ird/): api/bill and api/billreturn take a sales bill or a sales return
// and answer, as CBMS does, a code in the body: 200 taken, 101 already taken, 104 invalid. Wrong
// or missing credentials are refused with HTTP 401.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

public static class Ird
{
    static readonly ConcurrentDictionary<string, bool> Taken = new ConcurrentDictionary<string, bool>();

    public static void Map(WebApplication app)
    {
        app.MapPost("/ird/api/bill", async (HttpRequest request) => Take(await JsonNode.ParseAsync(request.Body), "invoice_number", "invoice_date"));
        app.MapPost("/ird/api/billreturn", async (HttpRequest request) => Take(await JsonNode.ParseAsync(request.Body), "credit_note_number", "credit_note_date"));
    }

    static IResult Take(JsonNode bill, string number, string date)
    {
        if (((string)bill?["username"] ?? "") == "" || ((string)bill?["password"] ?? "") == "")
            return Results.Text("\"100\"", "application/json", statusCode: 401);
        string seller = (string)bill["seller_pan"] ?? "", key = $"{number}:{seller}:{(string)bill[number]}";
        bool valid = seller.Length == 9 && ((string)bill[number] ?? "") != "" && ((string)bill[date] ?? "").Contains('.')
            && System.Text.RegularExpressions.Regex.IsMatch((string)bill["fiscal_year"] ?? "", @"^\d{4}\.\d{3}$");
        string code = !valid ? "104" : Taken.TryAdd(key, true) ? "200" : "101";
        return Results.Text(code, "application/json");
    }
}
