// The SMS gateway (/sms/v2/sms/, Sparrow SMS): a form with from, token, to and text; a message
// is queued for a token and ten-digit mobile numbers (comma separated), else refused.
using System.Text.Json.Nodes;

public static class Sms
{
    public static void Map(WebApplication app)
    {
        app.Map("/sms/v2/sms", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            string[] to = form["to"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries);
            if (form["token"].ToString() == "")
                return Results.Json(new JsonObject { ["response_code"] = 1002, ["response"] = "Invalid Token" }, statusCode: 403);
            if (to.Length == 0 || !to.All(n => n.Length == 10 && n.All(char.IsDigit)) || form["text"].ToString() == "")
                return Results.Json(new JsonObject { ["response_code"] = 1011, ["response"] = "Invalid Receiver or text" }, statusCode: 400);
            return Results.Json(new JsonObject { ["count"] = to.Length, ["response_code"] = 200, ["response"] = $"{to.Length} mesages has been queued for delivery" });
        });
    }
}
