/*
 * Holds the header values for one purchase: date, invoice, firm, fiscal year, voucher and sale
 * types, flags, money totals and account codes, ending with user, login and session identifiers.
 * The properties mix bool, int, double and string, and the class has no constructor or checks, so
 * unset values stay at their defaults.
 */
using System;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class PurchaseInsertAll_dt
    {
		public DateTime ddate { get; set; }
		public string inv_no { get; set; }
		public int firm { get; set; }
		public string fy { get; set; }
		public string firmtype { get; set; }
		public string vr_type { get; set; }
		public int pt_code { get; set; }
		/// <summary>
		/// bulk, vatfree, posted, locked and reserved are bool, but vat_inc and ncommitted are int,
		/// so yes/no style values here do not share one type.
		/// </summary>
		public bool bulk { get; set; }
		public string vatable { get; set; }
		public double freight { get; set; }
		public int order_qty { get; set; }
		public bool vatfree { get; set; }
		public string mrn { get; set; }
		public string bill_no { get; set; }
		public int compcode { get; set; }
		public int vat_inc { get; set; }
		public string remarks { get; set; }
		public string billtime { get; set; }
		public bool posted { get; set; }
		public string cash { get; set; }
		public string tran_type { get; set; }
		public int div_id { get; set; }
		public string salestype { get; set; }
		public int ncommitted { get; set; }
		public bool locked { get; set; }
		public bool reserved { get; set; }
		public int salrec_sn { get; set; }
		public double amount { get; set; }
		public double discount { get; set; }
		public string naration { get; set; }
		public int plid { get; set; }
		public double cc_charge { get; set; }
		public int dp_id { get; set; }
		public double vat { get; set; }
		public double free_vat { get; set; }
		public double cc_free { get; set; }
		public int div_code { get; set; }
		public double excise { get; set; }
		public double adjust { get; set; }
		public double rd { get; set; }
		public double scheme { get; set; }
		/// <summary>
		/// new is a reserved word in C#, so a property cannot use that plain name without an @
		/// prefix.
		/// </summary>
		public string new_ { get; set; }
		public int sbled_code { get; set; }
		public double extra { get; set; }
		/// <summary>
		/// Same user, login and session trio as the delete and update parameter classes.
		/// </summary>
		public int userid { get; set; }
		public int login_id { get; set; }
		public int session_id { get; set; }
    }
}
