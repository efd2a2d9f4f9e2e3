// eSewa ePay (/esewa/): epay/transrec answers, in XML, Success only for a payment made with that
// merchant code (scd), product (pid), reference (rid) and amount; every other payment is unpaid
// (failure). Only a test marks a payment made, with POST /esewa/test/paid?amt&scd&pid&rid.
using System.Collections.Concurrent;

public static class Esewa
{
    static readonly ConcurrentDictionary<string, decimal> Paid = new ConcurrentDictionary<string, decimal>();

    public static void Map(WebApplication app)
    {
        app.MapPost("/esewa/epay/transrec", (string amt, string scd, string pid, string rid) =>
        {
            bool paid = Paid.TryGetValue($"{scd}|{pid}|{rid}", out decimal amount) && decimal.TryParse(amt, out decimal asked) && asked == amount;
            return Results.Text($"<response>\n<response_code>\n{(paid ? "Success" : "failure")}\n</response_code>\n</response>", "text/xml");
        });
        app.MapPost("/esewa/test/paid", (decimal amt, string scd, string pid, string rid) =>
        {
            Paid[$"{scd}|{pid}|{rid}"] = amt;
            return Results.Ok();
        });
    }
}
