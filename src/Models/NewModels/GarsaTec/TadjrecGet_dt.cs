namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_tAdjrecGet: one line of the user's excess adjustment draft (tAdjrec, the columns
    /// sp_tAdjrecInsert writes from TadjrecInsert_dt) with its serial and product name; tAdjrec
    /// keeps unit, compcode, custom and vatamt as pack, comp_code, cc and vat.
    /// </summary>
    public class TadjrecGet_dt : TadjrecInsert_dt
    {
        public int sn { get; set; }
        public string prodname { get; set; }
        public string particular { get; set; }
        public string pack { get; set; }
        public int comp_code { get; set; }
        public double cc { get; set; }
        public double vat { get; set; }
    }
}
