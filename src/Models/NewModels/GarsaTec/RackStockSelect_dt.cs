namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_RackStockSelect: a rack (drugrack) of the rack group, whose sn is the rackid that
    /// api/StockListByRackId takes; the columns are those the rack procedures beside it name.
    /// </summary>
    public class RackStockSelect_dt
    {
        public int sn { get; set; }
        public string rackno { get; set; }
        public int rack_group { get; set; }
        public string detail { get; set; }
    }
}
