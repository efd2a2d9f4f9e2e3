// Khalti (/khalti/): the device sign-in refuses every id and password (no account is set up
// here), naming the id it was asked for.
using System.Text.Json.Nodes;

public static class Khalti
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/khalti/api/auth/device-login", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body);
            return Results.Json(new JsonObject { ["detail"] = $"Invalid credentials for {(string)body?["id"]}." }, statusCode: 401);
        });
    }
}
