using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// An invoice of a party as sp_PartyInvoice returns it. Neither that procedure's text nor
    /// any use of its columns is in the code, so it names none.
    /// </summary>
    public class PartyInvoice_dt
    {
    }
}
