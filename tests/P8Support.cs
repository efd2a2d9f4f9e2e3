using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Backend.Tests;

/// <summary>Part P8's helpers: the outside-services stand-in's test-only calls, the mails, HMACs.</summary>
public static class P8
{
    private static readonly HttpClient Outside = new HttpClient
    {
        BaseAddress = new Uri($"http://127.0.0.1:{Environment.GetEnvironmentVariable("OUTSIDE_PORT") ?? "18080"}/"),
    };

    /// <summary>Marks a payment made at a payment gateway's stand-in (only tests do this).</summary>
    public static void Paid(string path) => Outside.PostAsync(path, null).Result.EnsureSuccessStatusCode();

    /// <summary>The JSON body of a request that reached an outside service.</summary>
    public static JsonNode Body(this JsonObject request) => JsonNode.Parse((string)request["body"]);

    public static string Basic(string user, string password) => "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(user + ":" + password));

    /// <summary>HMAC-SHA512 in upper-case hex, as the eSewa/Fonepay code signs.</summary>
    public static string Hmac512(string key, string text) => Convert.ToHexString(new HMACSHA512(Encoding.UTF8.GetBytes(key)).ComputeHash(Encoding.UTF8.GetBytes(text)));

    public static HttpResponseMessage Post(string path) => Api.Post(path, null);
}
