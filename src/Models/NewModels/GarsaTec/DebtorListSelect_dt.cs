/*
 * Row shape pairing an account with text fields (address, reg_no, telephone, mobileno) and two
 * double amounts, amount and amount2, plus the same user, login and session ids as
 * DebtorListInsert_dt.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebtorListSelect_dt
    {
        public string sector { get; set; }
        public int ac_code { get; set; }
        public string particular { get; set; }
        public string address { get; set; }
        public string reg_no { get; set; }
        public string telephone { get; set; }
        public string mobileno { get; set; }
        public int sect_code { get; set; }
        public double amount { get; set; }
        public double amount2 { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
