using belmedor.api.Belmedor.Models.Belmedor;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_GeneralLedgerCompanySelect: a cmplist row (a.*) with the particular of its
    /// account.
    /// </summary>
    public class CompanySelect_dt : CmplistOutPut
    {
        public int ac_code { get; set; }
        public string tag { get; set; }
        public string particular { get; set; }
    }
}
