using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A sales return line of an invoice (prev_inv_no) as sp_TsalretuDetInsertByInv takes it:
    /// the tsalretuDet line of TempsalretuInsert_dt.
    /// </summary>
    public class TempsalretuInsertInvoice_dt : TempsalretuInsert_dt
    {
    }
}
