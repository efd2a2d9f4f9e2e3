using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_StockAdjustmentRegister: an adjustment book row (a.*) with its Nepali date, user
    /// name and party.
    /// </summary>
    public class StockAdjustmentRegister_dt : adjbook_dt
    {
        public string bs_date { get; set; }
        public string username { get; set; }
        public string particular { get; set; }
    }
}
