/*
 * Holds one line of a purchase return report: header totals, supplier details, bill data and the
 * returned item with batch, expiry, quantity, rate and MRP. Like the entry report row, it repeats
 * header values on every item row.
 */
using System;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class PurchaseReturnReport_dt
    {
        public string paymode { get; set; }
		public DateTime ddate { get; set; }
		public string inv_no { get; set; }
		/// <summary>
		/// Totals use float while adjust, rate and mrp use double.
		/// </summary>
		public float total { get; set; }
		public float discount { get; set; }
		public float cc_charge { get; set; }
		public float cc_free { get; set; }
		public float vat { get; set; }
		public float freight { get; set; }
		public double adjust { get; set; }
		public float net { get; set; }
		public string totalamountinwords { get; set; }
		public string particular { get; set; }
		public string subdept { get; set; }
		public string reg_no { get; set; }
		public string bill_no { get; set; }
		/// <summary>
		/// bill_date is a DateTime, but bs_billdate below is a string that nothing here parses.
		/// </summary>
		public DateTime bill_date { get; set; }
		public string address { get; set; }
		public string telephone { get; set; }
		public string prodname { get; set; }
		public string unit { get; set; }
		public DateTime exp_date { get; set; }
		public string batch { get; set; }
		public int qty { get; set; }
		public int free { get; set; }
		public double rate { get; set; }
		public double mrp { get; set; }
		public string remarks { get; set; }
		public string bs_date { get; set; }
		public string bs_billdate { get; set; }
		public string username { get; set; }
		public string firmname { get; set; }
		public string pan { get; set; }
    }
}
