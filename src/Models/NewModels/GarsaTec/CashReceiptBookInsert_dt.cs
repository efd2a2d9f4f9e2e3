/*
 * Carries filter values as plain settable properties: a bool, four string bounds, a pay_type
 * string and five int ids.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CashReceiptBookInsert_dt
    {
        /// <summary>
        /// Unset strings stay null and unset ints stay 0, and nothing here validates them.
        /// </summary>
        public bool ddate { get; set; }
        public string init { get; set; }
        public string final { get; set; }
        public string rninit { get; set; }
        public string rnfinal { get; set; }
        public string pay_type { get; set; }
        public int firm { get; set; }
        public int orgid { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
