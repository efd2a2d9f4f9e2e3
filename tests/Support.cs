using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests;

/// <summary>The running back end over HTTP, as its users reach it (scripts/start.sh).</summary>
public static class Api
{
    public static readonly HttpClient Client = new HttpClient
    {
        BaseAddress = new Uri($"http://127.0.0.1:{Environment.GetEnvironmentVariable("HTTP_PORT") ?? "8080"}/"),
        Timeout = TimeSpan.FromSeconds(60),
    };

    private static string token;

    /// <summary>A bearer token of the user ADMIN (roles admin and user; stubs/SqlServer/rows/shared.json).</summary>
    public static string Token => token ??= SignIn("admin", "admin123");

    private static string SignIn(string user, string password) =>
        JsonNode.Parse(Client.PostAsync("token", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["grant_type"] = "password", ["username"] = user, ["password"] = password,
        })).Result.Content.ReadAsStringAsync().Result)["access_token"].ToString();

    public static HttpResponseMessage Get(string path, bool signedIn = false) =>
        Send(new HttpRequestMessage(HttpMethod.Get, path), signedIn ? Token : null);

    public static HttpResponseMessage Post(string path, object body, bool signedIn = false) =>
        Send(JsonPost(path, body), signedIn ? Token : null);

    /// <summary>A GET signed in as the given user.</summary>
    public static HttpResponseMessage GetAs(string path, string user, string password) =>
        Send(new HttpRequestMessage(HttpMethod.Get, path), SignIn(user, password));

    /// <summary>A POST signed in as the given user.</summary>
    public static HttpResponseMessage PostAs(string path, object body, string user, string password) =>
        Send(JsonPost(path, body), SignIn(user, password));

    private static HttpRequestMessage JsonPost(string path, object body) =>
        new HttpRequestMessage(HttpMethod.Post, path)
        {
            Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json"),
        };

    private static HttpResponseMessage Send(HttpRequestMessage request, string bearer)
    {
        if (bearer != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearer);
        return Client.SendAsync(request).Result;
    }

    public static JsonNode Json(this HttpResponseMessage response) =>
        JsonNode.Parse(response.Content.ReadAsStringAsync().Result);
}

/// <summary>
/// The outside-services stand-in's log (stubs/Outside): one JSON line per request that reached
/// an outside service ({"method", "path", "query", "headers", "body"}).
/// </summary>
public class OutsideLog
{
    private static readonly string Path = Environment.GetEnvironmentVariable("OUTSIDE_LOG")
        ?? System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../.run/outside.log");
    private readonly int start;

    private OutsideLog(int start) { this.start = start; }

    public static OutsideLog Start() => new OutsideLog(Lines().Count);

    private static List<string> Lines()
    {
        using var stream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
        return new StreamReader(stream).ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    /// <summary>The requests since Start() whose path starts with the given text.</summary>
    public List<JsonObject> Requests(string pathStart = "/")
    {
        Thread.Sleep(100);
        return Lines().Skip(start).Select(l => JsonNode.Parse(l).AsObject())
            .Where(r => ((string)r["path"]).StartsWith(pathStart, StringComparison.OrdinalIgnoreCase)).ToList();
    }
}

/// <summary>
/// The SQL Server stand-in's log: one JSON line per call ({"rpc": name, "params": {...}},
/// {"batch": text, ...} or {"transaction": ...}). Start() marks where a test's calls begin.
/// </summary>
public class SqlLog
{
    private static readonly string Path = Environment.GetEnvironmentVariable("SQL_LOG")
        ?? System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../.run/sql.log");
    private readonly long start;

    private SqlLog(long start) { this.start = start; }

    public static SqlLog Start() => new SqlLog(Read().Count);

    private static List<JsonObject> Read()
    {
        using var stream = new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        using var reader = new StreamReader(stream);
        return reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => JsonNode.Parse(l).AsObject()).ToList();
    }

    /// <summary>The calls since Start(), waiting briefly for the stand-in to write them.</summary>
    public List<JsonObject> Calls()
    {
        Thread.Sleep(100);
        return Read().Skip((int)start).ToList();
    }

    /// <summary>The parameters of every call of the procedure since Start().</summary>
    public List<JsonObject> Rpc(string procedure) =>
        Calls().Where(c => (string)c["rpc"] == procedure).Select(c => c["params"].AsObject()).ToList();

    /// <summary>The SQL texts of the batches since Start().</summary>
    public List<string> Batches() => Calls().Where(c => c["batch"] != null).Select(c => (string)c["batch"]).ToList();
}

/// <summary>The mails that reached the SMTP server (python3-aiosmtpd) since Start().</summary>
public class MailLog
{
    private static readonly string Path = Environment.GetEnvironmentVariable("SMTP_LOG")
        ?? System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../.run/smtp.log");
    private readonly int start;

    private MailLog(int start) { this.start = start; }

    public static MailLog Start() => new MailLog(Read().Length);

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
