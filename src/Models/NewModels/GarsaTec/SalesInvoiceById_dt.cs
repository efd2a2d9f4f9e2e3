/*
 * Holds one row of invoice data in a single flat shape: invoice-level values (party, address,
 * invoice number, dates, charges and totals) sit beside line-level values (product, pack, batch,
 * expiry, quantities and several prices). Each instance therefore carries both kinds of data at
 * once. Every member is a plain auto-property with no logic or validation, so any total, such as
 * net against amount less discount, must be worked out before the value is assigned. Unset ints
 * read as 0, bools as false and strings as null.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    using System;
    using System.Web;

    public class SalesInvoiceById_dt
    {
        public int print_count
        {
            get;
            set;
        }
        public string particular
        {
            get;
            set;
        }
        public string address
        {
            get;
            set;
        }
        public string reg_no
        {
            get;
            set;
        }
        public int hospid
        {
            get;
            set;
        }
        public int ipdno
        {
            get;
            set;
        }
        /// <summary>
        /// ipd and opd are two independent flags, and nothing here stops both, or neither, from
        /// being true.
        /// </summary>
        public bool ipd
        {
            get;
            set;
        }
        public bool opd
        {
            get;
            set;
        }
        public string inv_no
        {
            get;
            set;
        }
        /// <summary>
        /// DateTime is a value type, so ddate, duedate and exp_date read as DateTime.MinValue, not
        /// null, when never set; bs_date and billtime are plain strings with no parsing here.
        /// </summary>
        public DateTime ddate
        {
            get;
            set;
        }
        public string bs_date
        {
            get;
            set;
        }
        public string billtime
        {
            get;
            set;
        }
        public string note
        {
            get;
            set;
        }
        public DateTime duedate
        {
            get;
            set;
        }
        /// <summary>
        /// amount, freight, discount, scheme, vat, cc_charge, cc_free and net are float, which
        /// keeps about seven significant digits, while claim, rd, extra, taxable_amount, vat_free
        /// and roundoff are double; an expression that mixes the two is evaluated in double.
        /// </summary>
        public float amount
        {
            get;
            set;
        }
        public float freight
        {
            get;
            set;
        }
        public float discount
        {
            get;
            set;
        }
        public double claim
        {
            get;
            set;
        }
        public double rd
        {
            get;
            set;
        }
        public float scheme
        {
            get;
            set;
        }
        public double extra
        {
            get;
            set;
        }
        public double taxable_amount
        {
            get;
            set;
        }
        public float vat
        {
            get;
            set;
        }
        public double vat_free
        {
            get;
            set;
        }
        public float cc_charge
        {
            get;
            set;
        }
        public float cc_free
        {
            get;
            set;
        }
        public double roundoff
        {
            get;
            set;
        }
        public float net
        {
            get;
            set;
        }
        public string username
        {
            get;
            set;
        }
        public int sn
        {
            get;
            set;
        }
        public int md_code
        {
            get;
            set;
        }
        public string prodname
        {
            get;
            set;
        }
        public string pack
        {
            get;
            set;
        }
        public string batch
        {
            get;
            set;
        }
        public DateTime exp_date
        {
            get;
            set;
        }
        /// <summary>
        /// qty, free and dose_unit are float, so fractional quantities fit here, unlike the int qty
        /// of the template item types.
        /// </summary>
        public float qty
        {
            get;
            set;
        }
        public float free
        {
            get;
            set;
        }
        public double rate
        {
            get;
            set;
        }
        /// <summary>
        /// amount_1 is a separate double field and is independent of the float amount above.
        /// </summary>
        public double amount_1
        {
            get;
            set;
        }
        public double mrp
        {
            get;
            set;
        }
        public double disco
        {
            get;
            set;
        }
        public double i_price
        {
            get;
            set;
        }
        public double c_price
        {
            get;
            set;
        }
        public double s_price
        {
            get;
            set;
        }
        public float dose_unit
        {
            get;
            set;
        }
        public string refno
        {
            get;
            set;
        }
    }
}
