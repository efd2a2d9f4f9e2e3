namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_ItemwiseDepartmentStockSummary: a product with its net quantity and amount in the
    /// two departments of tDepartItemReport (sn 1 and sn 2).
    /// </summary>
    public class ItemwiseDepartmentStockSummary_dt
    {
        public int compcode { get; set; }
        public string compname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public double qty { get; set; }
        public double amount { get; set; }
        public double qty1 { get; set; }
        public double amount1 { get; set; }
    }
}
