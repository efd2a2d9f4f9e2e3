/*
 * Request shape pairing a userid with an orderid, both ints.
 */
namespace belmedor.api.Belmedor.Models.OnlineShopping
{
    public class OnlineReorder_dt
    {
        public int userid { get; set; }
        public int orderid { get; set; }
    }
}
