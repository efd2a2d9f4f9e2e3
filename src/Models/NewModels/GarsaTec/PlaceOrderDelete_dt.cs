/*
 * Holds only userid, login_id and session_id, all integers that default to zero.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PlaceOrderDelete_dt
    {
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
