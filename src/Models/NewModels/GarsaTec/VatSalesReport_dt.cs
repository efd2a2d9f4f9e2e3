/*
 * Describes one report row with seven text fields (ptype, stype, salestype, bs_date, inv_no,
 * particular and reg_no), three int keys (firm, pt_code and hospid) and nine float values, amount
 * through qty. No total is computed here, so taxable_amount, vat and net hold whatever values are
 * assigned. Because every amount is float with about seven significant digits, a value such as
 * 12345.678 is stored only approximately. Sums built up in float over many rows can also drift
 * from the same sum taken in double.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class VatSalesReport_dt
    {

        public string ptype
        {
            get;
            set;
        }
        public int firm
        {
            get;
            set;
        }
        public string stype
        {
            get;
            set;
        }
        public string salestype
        {
            get;
            set;
        }
        public string bs_date
        {
            get;
            set;
        }
        public string inv_no
        {
            get;
            set;
        }
        public int pt_code
        {
            get;
            set;
        }
        public int hospid
        {
            get;
            set;
        }
        public string particular
        {
            get;
            set;
        }
        public string reg_no
        {
            get;
            set;
        }

        public float amount
        {
            get;
            set;
        }
        public float discount
        {
            get;
            set;
        }
        public float totalsales
        {
            get;
            set;
        }
        public float nontaxable
        {
            get;
            set;
        }
        public float taxable_amount
        {
            get;
            set;
        }
        public float vat
        {
            get;
            set;
        }
        public float roundoff
        {
            get;
            set;
        }
        public float net
        {
            get;
            set;
        }

        public float qty
        {
            get;
            set;
        }


    }
}
