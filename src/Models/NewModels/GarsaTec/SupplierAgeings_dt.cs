/*
 * Three ints: an account code, a user id and a firm.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SupplierAgeings_dt
    {
        public int ac_code { get; set; }
        public int userid { get; set; }
        public int firm { get; set; }
    }
}
