namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_ProductDivisionSelect: a product division with its company, the columns that
    /// sp_product_division_Select gives for product_division.
    /// </summary>
    public class ProductsDivision_dt
    {
        public int div_id { get; set; }
        public int compcode { get; set; }
        public string division_name { get; set; }
        public bool allsales { get; set; }
        public int crdays { get; set; }
        public int lockdays { get; set; }
        public string compname { get; set; }
    }
}
