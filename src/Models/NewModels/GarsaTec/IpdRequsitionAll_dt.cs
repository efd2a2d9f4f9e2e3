using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The IPD requisition form: the master's fields with the ward name, and its medicine lines
    /// (details), which api/IpdRequisitonForm saves as a master and one detail per line.
    /// </summary>
    public class IpdRequsitionAll_dt : IpdRequistion_dt
    {
        public string wardname { get; set; }
        public List<IpdRequistionDetail_dt> details { get; set; }
    }
}
