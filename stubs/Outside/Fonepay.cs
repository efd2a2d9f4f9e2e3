// Fonepay: the merchant API's dynamic QR (/fonepay/ live, /fonepay-dev/convergent-merchant-web/
// dev) and the client API's web-payment verification (/fonepay-client/). A QR is made from the
// merchant code, prn and amount; its status stays pending, and a verification answers
// success=false, unless a test has marked that payment made (POST /fonepay/test/paid?merchantCode&prn
// for a QR, POST /fonepay-client/test/paid?PID&PRN&AMT for a web payment).
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

public static class Fonepay
{
    static readonly ConcurrentDictionary<string, decimal> Paid = new ConcurrentDictionary<string, decimal>();
    const string ThirdParty = "api/merchant/merchantDetailsForThirdParty/";

    public static void Map(WebApplication app)
    {
        foreach (string root in new[] { "/fonepay/", "/fonepay-dev/convergent-merchant-web/" })
        {
            app.MapPost(root + ThirdParty + "thirdPartyDynamicQrDownload", async (HttpRequest request) =>
            {
                var body = await JsonNode.ParseAsync(request.Body);
                string merchant = (string)body?["merchantCode"] ?? "", prn = (string)body?["prn"] ?? "", amount = (string)body?["amount"] ?? "";
                // Only a non-empty username and password are required and dataValidation is never
                // read, unlike Fonepay, which checks that HMAC.
                if (!SignedIn(body) || merchant == "" || !decimal.TryParse(amount, out decimal value) || value <= 0)
                    return Results.Json(new JsonObject { ["message"] = "Invalid merchant, user or amount", ["success"] = false }, statusCode: 401);
                return Results.Json(new JsonObject
                {
                    ["message"] = "successfull", ["status"] = "CREATED", ["statusCode"] = 201, ["success"] = true,
                    ["qrMessage"] = $"fonepay://pay?merchant={merchant}&prn={prn}&amount={amount}",
                    ["thirdpartyQrWebSocketUrl"] = $"wss://fonepay.example/ws/{merchant}/{prn}",
                });
            });
            app.MapPost(root + ThirdParty + "thirdPartyDynamicQrGetStatus", async (HttpRequest request) =>
            {
                var body = await JsonNode.ParseAsync(request.Body);
                string key = $"{(string)body?["merchantCode"]}|{(string)body?["prn"]}";
                if (!SignedIn(body)) return Results.Json(new JsonObject { ["message"] = "Invalid user", ["success"] = false }, statusCode: 401);
                bool paid = Paid.ContainsKey(key);
                return Results.Json(new JsonObject
                {
                    ["prn"] = (string)body["prn"], ["paymentStatus"] = paid ? "success" : "pending",
                    ["fonepayTraceId"] = paid ? 7000000 + Math.Abs(key.Length * 7919 + key.Sum(c => c)) : null,
                });
            });
        }
        app.MapPost("/fonepay/test/paid", (string merchantCode, string prn) =>
        {
            Paid[$"{merchantCode}|{prn}"] = 0;
            return Results.Ok();
        });

        app.MapGet("/fonepay-client/api/merchantRequest/verificationMerchant", (string PRN, string PID, string BID, string AMT, string UID, string DV) =>
        {
            // DV only has to be non-empty, unlike Fonepay, which verifies it as a signature.
            bool paid = Paid.TryGetValue($"{PID}|{PRN}|web", out decimal amount) && decimal.TryParse(AMT, out decimal asked) && asked == amount && (DV ?? "") != "";
            return Results.Text($"<response><amount>{AMT}</amount><bankCode>{BID}</bankCode><initiator>{UID}</initiator>"
                + $"<message>{(paid ? "Payment verified" : "Payment not found")}</message><response_code>{(paid ? "successful" : "failed")}</response_code>"
                + $"<statusCode>{(paid ? 200 : 404)}</statusCode><success>{(paid ? "true" : "false")}</success>"
                + $"<txnAmount>{(paid ? AMT : "0")}</txnAmount><uniqueId>{UID}</uniqueId></response>", "application/xml");
        });
        app.MapPost("/fonepay-client/test/paid", (string PID, string PRN, decimal AMT) =>
        {
            Paid[$"{PID}|{PRN}|web"] = AMT;
            return Results.Ok();
        });
    }

    static bool SignedIn(JsonNode body) => ((string)body?["username"] ?? "") != "" && ((string)body?["password"] ?? "") != "";
}
