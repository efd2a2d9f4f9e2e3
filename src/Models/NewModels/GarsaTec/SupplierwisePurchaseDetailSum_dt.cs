namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Totals row of sp_SupplierwisePurchaseDetailSum and sp_SupplierwisePurchaseReturnDetailSum:
    /// those of the supplier-wise summary plus freight.
    /// </summary>
    public class SupplierwisePurchaseDetailSum_dt : SupplierwisePurchaseSum_dt
    {
        public double freight { get; set; }
    }
}
