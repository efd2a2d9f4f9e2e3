/*
 * Carries one product row from sp_GetMdCode: the drug_view columns, the stock quantity and the
 * days to the nearest expiry. Prices are doubles and flags are bools, but vat and vat_free arrive
 * as strings, so a caller must parse them before doing any arithmetic with them.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_GetMdCode: a product of drug_view with its stock (qty) and the days to its nearest
    /// expiry (dayss).
    /// </summary>
    public class McCodeGet_dt
    {
        public int dayss { get; set; }
        public string code { get; set; }
        /// <summary>
        /// vat_free is a string here, while CreditNoteUpdate_dt types it as a double and
        /// PrintMRN_dt as a bool, so values cannot be copied between these models without
        /// converting them.
        /// </summary>
        public string vat_free { get; set; }
        public double insurance_rate { get; set; }
        public bool insurance { get; set; }
        public string ref_code { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int compcode { get; set; }
        public string packing { get; set; }
        public double i_price { get; set; }
        public double ic_price { get; set; }
        public double c_price { get; set; }
        public double s_price { get; set; }
        public double mrp { get; set; }
        public double excise { get; set; }
        public double ex_price { get; set; }
        public double margin { get; set; }
        public double custom { get; set; }
        public double vatamt { get; set; }
        public string vat { get; set; }
        public double disc { get; set; }
        public double onminq { get; set; }
        public double onminl { get; set; }
        public double bonus { get; set; }
        public double qty_limit { get; set; }
        public double lotbonus { get; set; }
        public bool ncbill { get; set; }
        public bool nctrade { get; set; }
        public bool superstock { get; set; }
        public int firm { get; set; }
        public string unit { get; set; }
        public string barcode { get; set; }
        public int wsunit { get; set; }
        public int rolevel { get; set; }
        public string mrp_ic_nc { get; set; }
        public double t_price { get; set; }
        public int drugcat { get; set; }
        /// <summary>
        /// qty is the product's stock on hand added to the product columns, not a line quantity of
        /// an order or bill.
        /// </summary>
        public double qty { get; set; }
    }
}
