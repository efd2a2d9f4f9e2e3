using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P2: a report route reaches its procedure with the request's values.</summary>
public static class P2Route
{
    /// <summary>
    /// GETs the path and asserts that it answered 200 and called the procedure once, with
    /// exactly the query's parameters and values (a date of the query as the datetime that
    /// SqlClient sends); returns the answer.
    /// </summary>
    public static JsonNode Reaches(string pathAndQuery, string procedure)
    {
        var log = SqlLog.Start();
        var response = Api.Get(pathAndQuery);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var sent = Assert.Single(log.Rpc(procedure));
        var query = pathAndQuery.Split('?').Skip(1).SelectMany(q => q.Split('&'))
            .Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
        Assert.Equal(query.Keys.OrderBy(k => k), sent.Select(p => p.Key).OrderBy(k => k));
        foreach (var (name, value) in query)
        {
            var expected = Regex.IsMatch(value, @"^\d{4}-\d\d-\d\d$") ? value + "T00:00:00" : value;
            Assert.Equal(expected.ToLowerInvariant(), sent[name].ToJsonString().Trim('"').ToLowerInvariant());
        }
        return response.Json();
    }
}
