/*
 * Row shape: an int sn with vrseries and voucher strings.
 */
namespace belmedor.api.Belmedor.Models.SeriesDocs
{
    public class VrSeriesSelect_dt
    {
        public int sn { get; set; }
        public string vrseries { get; set; }
        public string voucher { get; set; }
    }
}
