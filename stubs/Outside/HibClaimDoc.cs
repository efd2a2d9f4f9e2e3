// HIB's claim-document server (/claimdoc/): sign-in gives an access code made from the user,
// a claim is created for a claim code, and each file is uploaded to that claim.
using System.Text.Json.Nodes;

public static class HibClaimDoc
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/claimdoc/user/check.php", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body);
            string user = (string)body?["username"] ?? "", password = (string)body?["password"] ?? "";
            return user == "" || password == ""
                ? Answer("error", new JsonObject { ["message"] = "Invalid username or password" })
                : Answer("success", new JsonObject { ["access_code"] = AccessCode(user) });
        });
        app.MapPost("/claimdoc/claim/create.php", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body);
            string claimCode = (string)body?["claim_code"] ?? "";
            return ((string)body?["access_code"] ?? "") == "" || claimCode == ""
                ? Answer("error", new JsonObject { ["message"] = "access_code and claim_code are required" })
                : Answer("success", new JsonObject { ["id"] = "CL" + claimCode });
        });
        app.MapPost("/claimdoc/claim/upload.php", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body);
            string file = (string)body?["file"] ?? "";
            bool valid = ((string)body?["claim_id"] ?? "").StartsWith("CL") && file.Length > 0 && Convert.TryFromBase64String(file, new byte[file.Length], out _);
            return valid
                ? Answer("success", new JsonObject { ["id"] = $"{(string)body["claim_id"]}/{(string)body["name"]}" })
                : Answer("error", new JsonObject { ["message"] = "claim_id and a base64 file are required" });
        });
    }

    static string AccessCode(string user) => "AC" + Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(user)))[..12];

    static IResult Answer(string status, JsonObject data) => Results.Json(new JsonObject { ["status"] = status, ["data"] = data });
}
