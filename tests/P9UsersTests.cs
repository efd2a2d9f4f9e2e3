using System.Net;
using Xunit;

namespace Backend.Tests;

public class P9UsersTests
{
    [Fact]
    public void UserListSearchesThroughSpUserlistselect()
    {
        var log = SqlLog.Start();
        var user = Assert.Single(Api.Get("api/UserList?search=RA").Json().AsArray());
        Assert.Equal("RA", (string)Assert.Single(log.Rpc("sp_userlistselect"))["search"]);
        Assert.Equal("Thapa", (string)user["lastname"]);
    }

    [Theory]
    [InlineData("RAM", true)]
    [InlineData("HARI", false)]
    public void UserExistsWhenTheLoginIdCheckFindsARow(string id, bool exists)
    {
        Assert.Equal(exists, (bool)Api.Get("api/UserExists/" + id).Json());
    }

    [Fact]
    public void UserListPostStoresTheBirthdayFromTheAge()
    {
        var log = SqlLog.Start();
        Api.Post("api/UserList", new { UserId = 4, age = 30, sex = "M", bloodgroup = "O+", medical_condition = "none", idcardno = "C-12" });
        var p = Assert.Single(log.Rpc("sp_userlistupdate"));
        Assert.Equal(4, (int)p["userid"]);
        // The user's fields reach sp_userlistupdate under other parameter names: sex as item,
        // bloodgroup as drugGp and idcardno as nodiscount.
        Assert.Equal("M", (string)p["item"]);
        Assert.Equal("O+", (string)p["drugGp"]);
        Assert.Equal("C-12", (string)p["nodiscount"]);
        // The birthday is derived from the age: 30 gives 30 × 365 = 10950 days before today, leap
        // days ignored. Only the date part is compared, so the time of day in the parameter
        // doesn't matter.
        Assert.Equal(DateTime.Now.AddDays(-30 * 365).Date, DateTime.Parse((string)p["generic"]).Date);
    }

    [Fact]
    public void UserGrantsAreKeptAndClearedPerUser()
    {
        var log = SqlLog.Start();
        Api.Post("api/UserDrugGroup", new { user_id = 4, grpid = 9 });
        Api.Post("api/UserGeneric/SelectClearAll", new { user_id = 4 });
        Api.Get("api/UserCmplistUserid?userid=4");
        Assert.Equal(9, (int)Assert.Single(log.Rpc("sp_userdruggroupInsert"))["grpid"]);
        Assert.Equal(4, (int)Assert.Single(log.Rpc("sp_user2GenericSelectAllDelete"))["user_id"]);
        Assert.Equal(4, (int)Assert.Single(log.Rpc("sp_usercmplist"))["userid"]);
    }

    [Fact]
    public void UserUpdateTimeIsForSignedInUsersOnly()
    {
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Get("api/UserUpdateDatetime/4").StatusCode);
        // The log is started after the refused request, so Assert.Single counts only the signed-in
        // call.
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Get("api/UserUpdateDatetime/4", signedIn: true).StatusCode);
        Assert.Equal(4, (int)Assert.Single(log.Rpc("sp_userlistUpdateDateTimeSelect"))["user_id"]);
    }
}
