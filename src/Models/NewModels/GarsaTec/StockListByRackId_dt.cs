namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_StockListByRackId: the stock of one product on a rack.
    /// </summary>
    public class StockListByRackId_dt
    {
        public string detail { get; set; }
        public string rackno { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int qty { get; set; }
    }
}
