using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_PurchaseReturnRegister: one purchase return (the purretu columns) with its party,
    /// its age in days and its net amount.
    /// </summary>
    public class PurchaseReturnBook_dt : purretu_dt
    {
        public string email { get; set; }
        public string email1 { get; set; }
        public string bs_date { get; set; }
        public string particular { get; set; }
        public int age { get; set; }
        public double namount { get; set; }
        public double net { get; set; }
    }
}
