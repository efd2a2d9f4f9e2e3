/*
 * Holds the values sp_CreditNoteUpdate receives for one credit note, which the procedure finds by
 * cr_no before rewriting its ledger lines. CreditNoteEditDisplay_dt derives from this type, so the
 * edit screen's read and the update share these members, and changing one here changes both.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The parameters of sp_CreditNoteUpdate: the creditnote row found by cr_no, whose ledger
    /// lines the procedure writes again.
    /// </summary>
    public class CreditNoteUpdate_dt
    {
        public DateTime DDATE { get; set; }
        public string FY { get; set; }
        public int HOSPID { get; set; }
        public int PT_CODE { get; set; }
        /// <summary>
        /// Every amount here is a double, while the balance that the display subclass adds is a
        /// decimal, so the two are converted whenever they are compared.
        /// </summary>
        public double amount { get; set; }
        public double vat { get; set; }
        public double discount { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
        public int ac_code { get; set; }
        public string naration { get; set; }
        public int rep_code { get; set; }
        public int user { get; set; }
        public string note { get; set; }
        public int firm { get; set; }
        public string billtime { get; set; }
        public string salestype { get; set; }
        public int comp_code { get; set; }
        public string series { get; set; }
        public bool member { get; set; }
        public bool posted { get; set; }
        public bool ipd { get; set; }
        public int ipdno { get; set; }
        public double scheme { get; set; }
        public int vat_type { get; set; }
        public int sm_code { get; set; }
        public bool opd { get; set; }
        public double paid { get; set; }
        public double rd { get; set; }
        public double claim { get; set; }
        public double extra { get; set; }
        public int dp_id { get; set; }
        public int dm_code { get; set; }
        public bool department { get; set; }
        public double taxable_amount { get; set; }
        public double roundoff { get; set; }
        public string bedno { get; set; }
        public string prev_no { get; set; }
        /// <summary>
        /// new is a C# keyword and could only be a member name with the @ prefix, so this flag is
        /// spelled with a trailing underscore.
        /// </summary>
        public bool new_ { get; set; }
        public int div_id { get; set; }
        public double PREV_AMOUNT { get; set; }
        public double FREIGHT { get; set; }
        public double vat_free { get; set; }
        public bool insurance { get; set; }
        public string ref_invoice_number { get; set; }
        /// <summary>
        /// cr_no selects the row to update, so it must name a credit note that already exists for
        /// the ledger lines to be rewritten.
        /// </summary>
        public string cr_no { get; set; }
    }
}
