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

    public static HttpResponseMessage GetAs(string path, string user, string password)
    {
        var token = JsonNode.Parse(Api.Client.PostAsync("token", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["grant_type"] = "password", ["username"] = user, ["password"] = password,
        })).Result.Content.ReadAsStringAsync().Result)["access_token"].ToString();
        var request = new HttpRequestMessage(HttpMethod.Get, path);
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return Api.Client.SendAsync(request).Result;
    }
}

/// <summary>The mails that reached the SMTP server (python3-aiosmtpd) since Start().</summary>
public class P8Mails
{
    private static readonly string Path = Environment.GetEnvironmentVariable("SMTP_LOG")
        ?? System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../.run/smtp.log");
    private readonly int start;

    private P8Mails(int start) { this.start = start; }

    public static P8Mails Start() => new P8Mails(Read().Length);

    private static string Read()
    {
        using var stream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
        return new StreamReader(stream).ReadToEnd();
    }

    /// <summary>Each new mail as the server printed it (headers, then the body).</summary>
    public List<string> Mails()
    {
        Thread.Sleep(100);
        return Read()[start..].Split("---------- MESSAGE FOLLOWS ----------", StringSplitOptions.RemoveEmptyEntries)
            .Where(m => m.Contains("END MESSAGE")).ToList();
    }
}
