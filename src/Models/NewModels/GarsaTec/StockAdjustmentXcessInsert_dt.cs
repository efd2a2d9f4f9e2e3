using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Parameters of sp_StockAdjustmentXcessInsert: those of the short adjustment plus the values
    /// given to the new stbal batches; the lines come from the user's tAdjrec rows.
    /// </summary>
    public class StockAdjustmentXcessInsert_dt : StockAdjustmentShortInsert_dt
    {
        public int ncommitted { get; set; }
        public bool locked { get; set; }
        public bool reserved { get; set; }
        public int salrec_sn { get; set; }
    }
}
