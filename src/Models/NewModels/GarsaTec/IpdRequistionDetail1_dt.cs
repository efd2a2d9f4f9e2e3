using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One medicine line of a requisition as sp_IpdRequisitionDetialInsert takes it.
    /// </summary>
    public class IpdRequistionDetail1_dt
    {
        public string req_no { get; set; }
        public int md_code { get; set; }
        public int qty { get; set; }
    }
}
