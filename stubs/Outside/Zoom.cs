// Zoom's API (/zoom/): v2/users/{user}/meetings creates a meeting for a bearer JWT whose payload
// names an issuer (the API key) and an expiry still ahead; the meeting's id and links are made
// from the user and the key.
using System.Text;
using System.Text.Json.Nodes;

public static class Zoom
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/zoom/v2/users/{user}/meetings", async (string user, HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body);
            string token = request.Headers.Authorization.ToString().Replace("Bearer ", "");
            JsonNode payload = null;
            try { payload = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Pad(token.Split('.')[1])))); } catch { }
            string key = (string)payload?["iss"] ?? "";
            if (key == "" || payload?["exp"] == null || payload["exp"].GetValue<double>() < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                return Results.Json(new JsonObject { ["code"] = 124, ["message"] = "Invalid access token." }, statusCode: 401);
            long id = (long)(BitConverter.ToUInt64(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(user + "|" + key))) % 9000000000UL) + 1000000000L;
            return Results.Json(new JsonObject
            {
                ["id"] = id, ["host_email"] = user, ["topic"] = (string)body?["Topic"] ?? "", ["type"] = (int?)body?["Type"] ?? 2,
                ["start_url"] = $"https://zoom.example/s/{id}?host={Uri.EscapeDataString(user)}",
                ["join_url"] = $"https://zoom.example/j/{id}",
            }, statusCode: 201);
        });
    }

    static string Pad(string part) => part.Replace('-', '+').Replace('_', '/') + new string('=', (4 - part.Length % 4) % 4);
}
