using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The sales return lines of an invoice as sp_TsalretuDetInsertByInv takes them. Neither
    /// that procedure's text nor any use of its members is in the code, so it carries no
    /// parameters.
    /// </summary>
    public class TempsalretuInsertInvoice_dt
    {
    }
}
