/*
 * One type serves both directions: the edit screen gets a row of this shape from sp_RbookById and
 * sends the same shape back as the update's parameters, so a property added for one side must suit
 * the other. Upper-case and lower-case names are mixed as they stand.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The parameters of sp_CashReceiptUpdate: one rbook row, found by R_NO, whose ledger lines
    /// the procedure writes again. The row sp_RbookById reads for the edit screen has this shape.
    /// </summary>
    public class CashReceiptEditUpdate_dt
    {
        public DateTime DDATE { get; set; }
        public string FY { get; set; }
        public int PT_CODE { get; set; }
        /// <summary>
        /// AMOUNT, discount, paid and tds are double. None of the value columns except bank_date is
        /// nullable, so an omitted number binds as 0 and an omitted flag binds as false.
        /// </summary>
        public double AMOUNT { get; set; }
        public string VR_NO { get; set; }
        public string NARATION { get; set; }
        public int USER { get; set; }
        public int FIRM { get; set; }
        public string VR_TYPE { get; set; }
        public string BILLTIME { get; set; }
        public bool ipd { get; set; }
        public int ipdno { get; set; }
        public int hospid { get; set; }
        public bool opd { get; set; }
        public string r_type { get; set; }
        public double discount { get; set; }
        public string disc_naration { get; set; }
        public int ac_code { get; set; }
        public double paid { get; set; }
        public int comp_code { get; set; }
        public int sm_code { get; set; }
        public int rep_code { get; set; }
        /// <summary>
        /// bank_date is nullable, so a receipt with no bank date passes null.
        /// </summary>
        public DateTime? bank_date { get; set; }
        public string p_type { get; set; }
        public int card_code { get; set; }
        public bool ledger_posting { get; set; }
        public double tds { get; set; }
        public bool insurance { get; set; }
        public string bank_name { get; set; }
        public string cheque_no { get; set; }
        public int paytype { get; set; }
        public bool ssf { get; set; }
        public string R_NO { get; set; }
    }
}
