using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Wrapper for a batch of received-purchase rows; Adjrecpurch is null when absent from the
    /// JSON.
    /// </summary>
    public class AdjrecPurchList_dt
    {
        public List<AdjrecPurch_dt> Adjrecpurch { get; set; }
    }

    /// <summary>
    /// A purchase adjustment line of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class AdjrecPurch_dt
    {
    }
}
