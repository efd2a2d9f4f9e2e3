/*
 * Adds an integer sn to the userid, login_id and session_id that PlaceOrderDelete_dt holds.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PlaceOrderDeleteEach_dt
    {
        public int sn { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
