/*
 * Row shape keyed by sect_code and ac_code, with opening, open1, debit, credit, bal and balance as
 * doubles, and the same user, login and session ids as DebtorList1Insert_dt.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebtorList1Select_dt
    {
        public int sect_code { get; set; }
        public string sector { get; set; }
        public int ac_code { get; set; }
        public string particular { get; set; }
        public double opening { get; set; }
        public double open1 { get; set; }
        public double debit { get; set; }
        public double credit { get; set; }
        public double bal { get; set; }
        public double balance { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
