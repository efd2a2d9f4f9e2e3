using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A cash party as sp_CashPartyEntry and sp_CashPartyEdit take it (one property per
    /// parameter); the entry computes its own code, the edit finds the party by code.
    /// </summary>
    public class CashPartyEntry_dt
    {
        public int code { get; set; }
        public string particular { get; set; }
        public string reg_no { get; set; }
        public string address { get; set; }
        public string status { get; set; }
        public int userid { get; set; }
        public int pan { get; set; }
        public string dda { get; set; }
        public string ncda { get; set; }
        public string telephone { get; set; }
        public int ac_link_code { get; set; }
        public string ref_code { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
    }
}
