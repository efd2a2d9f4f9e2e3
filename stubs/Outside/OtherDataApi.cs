// The other installation of this back end that api/PushMemberData hands a patient to (the
// OtherDataApi setting): POST api/MemberAll takes the member as that back end's MemberController
// does, 200 for a member, 500 when the body holds none (a hospid without a member).
using System.Text.Json.Nodes;

public static class OtherDataApi
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/api/MemberAll", async (HttpRequest request) =>
        {
            var member = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) as JsonObject;
            return member == null
                ? Results.Json(new { success = false, Message = "no member" }, statusCode: 500)
                : Results.Ok();
        });
    }
}
