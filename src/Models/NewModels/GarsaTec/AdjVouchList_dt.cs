using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Wrapper for a batch of voucher rows; Adjvouch is null when absent from the JSON.
    /// </summary>
    public class AdjVouchList_dt
    {
        public List<AdjVouch_dt> Adjvouch { get; set; }
    }

    /// <summary>
    /// An adjustment voucher of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class AdjVouch_dt
    {
    }
}
