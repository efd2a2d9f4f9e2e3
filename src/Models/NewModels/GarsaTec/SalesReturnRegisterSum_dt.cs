using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The totals of a user session's sales return register as sp_SalesReturnBookSum returns
    /// them.
    /// </summary>
    public class SalesReturnRegisterSum_dt
    {
        public double amount { get; set; }
        public double discount { get; set; }
        public double vat { get; set; }
        public double Net { get; set; }
        public double copay { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
    }
}
