// Outside-services stand-in (stubs/Outside): the outside HTTP services that the back end calls
// (insurance, tax office, HMIS, video calls, SMS, payment gateways) can't be had here, so this
// one program on 127.0.0.1 serves just the paths the code calls, each service in its own file
// (a static class with a Map(WebApplication) method), each answer computed from the request;
// payment gateways answer unpaid. Every request is logged as one JSON line (method, path,
// query, headers, body) to standard output and to a log file that the tests read.
// Usage: Outside --port 18080 --log outside.log
using System.Reflection;
using System.Text.Json.Nodes;

var options = new Dictionary<string, string>();
for (int i = 0; i + 1 < args.Length; i += 2) options[args[i].TrimStart('-')] = args[i + 1];
int port = int.Parse(options.GetValueOrDefault("port", "18080"));
var log = new StreamWriter(new FileStream(options.GetValueOrDefault("log", "outside.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };

var builder = WebApplication.CreateSlimBuilder();
builder.Logging.ClearProviders();
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
var app = builder.Build();

app.Use(async (context, next) =>
{
    context.Request.EnableBuffering();
    string body = await new StreamReader(context.Request.Body).ReadToEndAsync();
    context.Request.Body.Position = 0;
    var headers = new JsonObject();
    foreach (var header in context.Request.Headers) headers[header.Key] = header.Value.ToString();
    string line = new JsonObject
    {
        ["method"] = context.Request.Method,
        ["path"] = context.Request.Path.Value,
        ["query"] = context.Request.QueryString.Value,
        ["headers"] = headers,
        ["body"] = body,
    }.ToJsonString();
    lock (log) { log.WriteLine(line); Console.WriteLine(line); }
    await next();
});

foreach (var service in Assembly.GetExecutingAssembly().GetTypes())
{
    service.GetMethod("Map", BindingFlags.Public | BindingFlags.Static, new[] { typeof(WebApplication) })?.Invoke(null, new object[] { app });
}

Console.WriteLine($"Outside-services stand-in listening on 127.0.0.1:{port}");
app.Run();
