/*
 * Online shop routes are checked through the SQL log and, for orders, a mail log. Cart lines,
 * orders and their items, status changes and reorders must reach their procedures with the posted
 * values. The cart sum is the one step expected as a literal SQL batch instead of a procedure
 * call. The Veda product PUT must answer 200 without any SQL.
 */
using System.Net;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

/// <summary>Part P3, the online shop: the cart, orders, their items and status, reorders and the Veda product post.</summary>
public class P3OnlineShopTests
{
    [Fact]
    public void TheCartKeepsTheUsersLinesAndSumsThem()
    {
        var log = SqlLog.Start();
        Api.Post("api/TempCart", new { userid = 3, md_code = 501, qty = 4, s_price = 1.5 });
        Api.Post("api/TempCart/TempCartUpdate", new { id = 11, userid = 3, md_code = 501, qty = 6, s_price = 1.5 });
        Api.Get("api/TempCart/Sum/3");
        Api.Post("api/TempCartDelete", new { id = 11 });
        var calls = log.Calls();
        // Call finds the one logged entry whose rpc is the given procedure and returns its params.
        // It fails if that procedure ran zero times or more than once.
        JsonNode Call(string procedure) => Assert.Single(calls, c => (string)c["rpc"] == procedure)["params"];
        Assert.Equal((4, 1.5), ((int)Call("sp_temp_online_cartInsert")["qty"], (double)Call("sp_temp_online_cartInsert")["s_price"]));
        Assert.Equal((11, 6), ((int)Call("sp_temp_online_cartUpdate")["id"], (int)Call("sp_temp_online_cartUpdate")["qty"]));
        // The batch text is compared whole, so the userid 3 taken from the sum path must appear
        // inside the SQL text itself, with exactly this spacing.
        Assert.Contains(calls, c => (string)c["batch"] == "select SUM(qty*s_price) as amount From temp_online_cart where userid=3");
        Assert.Equal(11, (int)Call("sp_temp_online_cartDelete")["id"]);
    }

    [Fact]
    public void AnOrderIsSavedReadBackAndMailedToTheOfficeAndTheCustomer()
    {
        var log = SqlLog.Start();
        var mails = MailLog.Start();
        var order = Api.Post("api/OnlineShoppingOrder", new
        {
            userid = 3, fullname = "SITA SHARMA", address = "KATHMANDU", phone = "9800000000", email = "sita@example.com",
            amount = 250.5, shippingfee = 50, remarks = "after five", prescription = true, p_type = "COD",
        }).Json();
        // The answer must carry the new orderid 41 along with the posted name and amount.
        Assert.Equal((41, "SITA SHARMA", 250.5m), ((int)order["orderid"], (string)order["fullname"], (decimal)order["amount"]));
        var insert = Assert.Single(log.Rpc("sp_onlineShoppingOrderInsert"));
        Assert.Equal((3, "SITA SHARMA", "KATHMANDU", 250.5m, 50m, true, "COD"),
            ((int)insert["userid"], (string)insert["fullname"], (string)insert["address"], (decimal)insert["amount"], (decimal)insert["shippingfee"], (bool)insert["prescription"], (string)insert["p_type"]));
        var select = Assert.Single(log.Rpc("sp_onlineShoppingOrderSelect"));
        // The order is read back with userid 0 and the new orderid 41.
        Assert.Equal((0, 41), ((int)select["userid"], (int)select["orderid"]));
        // The mail checks run 300 ms after the response, so any mail logged later than that is not
        // seen.
        Thread.Sleep(300);
        // All mails are joined into one string, so each Contains passes if any message holds the
        // text, not a particular message.
        var mail = string.Concat(mails.Mails());
        Assert.Contains("office@localhost", mail);
        Assert.Contains("SITA: Online Shopping Request", mail);
        Assert.Contains("sita@example.com", mail);
        Assert.Contains("Online Order Confirmation", mail);
    }

    [Fact]
    public void OrderItemsAreAddedListedAndDeletedByOrderAndLine()
    {
        var log = SqlLog.Start();
        Api.Post("api/OnlineShoppingOrder/Item", new { orderid = 41, userid = 3, md_code = 501, qty = 4, s_price = 1.5 });
        var added = Assert.Single(log.Rpc("sp_OnlineShoppingOrderDetailInsert"));
        Assert.Equal((41, 501, 4, 1.5), ((int)added["orderid"], (int)added["md_code"], (int)added["qty"], (double)added["s_price"]));
        var item = Assert.Single(Api.Get("api/OnlineShoppingOrderByDetail?userid=3&orderid=41&detail=1").Json().AsArray());
        Assert.Equal((501, "CETAMOL 500", 4, 1.5), ((int)item["md_code"], (string)item["prodname"], (int)item["qty"], (double)item["s_price"]));
        // The delete takes the orderid and sn from the listed item, so the sn 2 it must carry
        // comes from the listing, not from the earlier post.
        Api.Post("api/OnlineShoppingOrderDetail", new { orderid = (int)item["orderid"], sn = (int)item["sn"] });
        var delete = Assert.Single(log.Rpc("sp_onlineShoppingOrderdetailDelete"));
        Assert.Equal((41, 2), ((int)delete["orderid"], (int)delete["sn"]));
    }

    [Theory]
    [InlineData("GET", "api/OnlineOrderListByStatus?status=2", "sp_onlineShoppingOrderSelectByStatus", "status", "2")]
    [InlineData("POST", "api/OnlineOrderStatus", "sp_OnlineShoppingOrderStatusUpdate", "serial", "3")]
    [InlineData("POST", "api/OnlineShopping/Reorder/Insert", "sp_OnlineReorder", "orderid", "41")]
    public void OrdersAreListedByStatusMovedOnAndReordered(string method, string path, string procedure, string parameter, string value)
    {
        var log = SqlLog.Start();
        // Every POST row sends the same body, and each route must pick its own field: serial 3 for
        // the status update and orderid 41 for the reorder.
        var response = method == "GET" ? Api.Get(path) : Api.Post(path, new { userid = 3, orderid = 41, serial = 3 });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(value, Assert.Single(log.Rpc(procedure))[parameter].ToString());
    }

    [Fact]
    public void TheVedaProductPostAnswersWithoutTouchingTheDatabase()
    {
        var log = SqlLog.Start();
        // The PUT is sent through Api.Client directly. A 200 answer with an empty log shows that
        // no SQL ran.
        var response = Api.Client.SendAsync(new HttpRequestMessage(HttpMethod.Put, "api/VedaProductPost/501")).Result;
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Empty(log.Calls());
    }
}
