/*
 * Checks the Zoom call routes. A GET looks up the referrer by refid, creates a meeting at the Zoom
 * user's meetings path with a bearer JWT, stores the returned links and answers the start URL. The
 * client route reads the stored links. Token verifies the JWT's HS256 signature against the
 * expected secret and returns its payload, and Decode turns each base64url part back into text.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

/// <summary>Zoom meetings made with a JWT of the doctor's (or the fixed) Zoom key.</summary>
public class P8ZoomTests
{
    /// <summary>
    /// Converts base64url to standard base64 by swapping - and _ back to + and /, then pads with =
    /// to a multiple of four. For example, a 10-character part gets (4 - 2) % 4 = 2 padding
    /// characters.
    /// </summary>
    private static string Decode(string part) => Encoding.UTF8.GetString(Convert.FromBase64String(part.Replace('-', '+').Replace('_', '/') + new string('=', (4 - part.Length % 4) % 4)));

    /// <summary>The JWT of the request, checked against the secret; answers its payload.</summary>
    private static JsonNode Token(JsonObject request, string secret)
    {
        // The header value is split into its three dot-separated parts: header, payload and
        // signature.
        string[] jwt = ((string)request["headers"]["Authorization"]).Replace("Bearer ", "").Split('.');
        // The signature is recomputed over "header.payload" with HMAC-SHA256, then turned into
        // unpadded base64url for the comparison below.
        var signature = Convert.ToBase64String(new HMACSHA256(Encoding.UTF8.GetBytes(secret)).ComputeHash(Encoding.UTF8.GetBytes(jwt[0] + "." + jwt[1])));
        Assert.Equal(signature.TrimEnd('=').Replace('+', '-').Replace('/', '_'), jwt[2]);
        Assert.Equal("HS256", (string)JsonNode.Parse(Decode(jwt[0]))["alg"]);
        return JsonNode.Parse(Decode(jwt[1]));
    }

    /// <summary>
    /// ZoomCalls/ must sign with the fixed key and secret, and ZoomCall/ with the ones tied to
    /// refid 8801.
    /// </summary>
    [Theory]
    [InlineData("api/ZoomCalls/", "zoom.user@clinic.example", "ZOOM_API_KEY", "ZOOM_API_SECRET")]
    [InlineData("api/ZoomCall/", "doctor8801@clinic.example", "KEY8801", "SECRET8801")]
    public void ZoomCallMakesAMeetingAndStoresItsLinks(string route, string user, string key, string secret)
    {
        var log = SqlLog.Start();
        var outside = OutsideLog.Start();
        // The route answers a plain JSON string, the start URL, which must match the stored
        // start_url.
        string startUrl = (string)Api.Get(route + "?refid=8801&userid=5").Json();

        // The referrer lookup parameter is named refid_, with a trailing underscore.
        Assert.Equal(8801, (int)Assert.Single(log.Rpc("sp_refererSelectById"))["refid_"]);
        var request = Assert.Single(outside.Requests($"/zoom/v2/users/{user}/meetings"));
        var payload = Token(request, secret);
        Assert.Equal(key, (string)payload["iss"]);
        // exp must lie 30 to 41 seconds after now, which leaves slack for the time the call takes.
        Assert.InRange((double)payload["exp"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 30, 41);
        // The body must match exactly, including property casing and order.
        Assert.Equal("{\"Topic\":\"Meeting\",\"Type\":1,\"Password\":\"MEETING_PASSWORD\"}", (string)request["body"]);
        var stored = Assert.Single(log.Rpc("sp_zoom_linkInsert"));
        Assert.Equal(startUrl, (string)stored["start_url"]);
        Assert.StartsWith("https://zoom.example/j/", (string)stored["join_url"]);
        Assert.Equal(5, (int)stored["userid"]);
    }

    [Fact]
    public void ZoomCallFailsAndStoresNothingWhenZoomRefusesTheDoctorsKey()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.InternalServerError, Api.Get("api/ZoomCall/?refid=8802&userid=5").StatusCode);
        // With the doctor's key refused, no link insert may be logged.
        Assert.Empty(log.Rpc("sp_zoom_linkInsert"));
    }

    [Fact]
    public void ZoomCallClientReadsTheStoredLinks()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/ZoomCall/client/?refid=8801&userid=5").StatusCode);
        var call = Assert.Single(log.Rpc("sp_zoom_linkSelect"));
        // The select takes user_id, while the insert above uses userid.
        Assert.Equal(5, (int)call["user_id"]);
        Assert.Equal(8801, (int)call["refid_"]);
    }
}
