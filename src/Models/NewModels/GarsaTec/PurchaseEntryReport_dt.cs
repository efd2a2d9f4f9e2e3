/*
 * Holds one line of a purchase entry report. Each row repeats header data (pay mode, dates,
 * invoice, totals, party, user) next to the item data (product, batch, expiry, quantities, prices,
 * flags). The class has public get/set properties and no constructor, so a new instance starts
 * with zeros, nulls and DateTime.MinValue until something sets it.
 */
using System;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class PurchaseEntryReport_dt
    {
		public string paymode { get; set; }
		public DateTime ddate { get; set; }
		public string fy { get; set; }
		public string inv_no { get; set; }
		public int md_code { get; set; }
		public string prodname { get; set; }
		public string unit { get; set; }
		public string batch { get; set; }
		public DateTime exp_date { get; set; }
		public int wsunit { get; set; }
		public int qty { get; set; }
		public int free { get; set; }
		public double s_price { get; set; }
		public double mrp { get; set; }
		public double i_price { get; set; }
		public double amount { get; set; }
		public double margin { get; set; }
		/// <summary>
		/// All five flag properties are plain strings, and the class puts no limit on their values.
		/// </summary>
		public string s_price_flag { get; set; }
		public string i_price_flag { get; set; }
		public string mrp_flag { get; set; }
		public string disc_flag { get; set; }
		public string free_flag { get; set; }
		public string billtime { get; set; }
		public string remarks { get; set; }
		/// <summary>
		/// From here the totals are float while the amounts above are double; C# widens float to
		/// double on its own, but assigning a double back needs an explicit cast.
		/// </summary>
		public float total { get; set; }
		public float cc_charge { get; set; }
		public float cc_free { get; set; }
		public float disc { get; set; }
		public float discount { get; set; }
		public float vat { get; set; }
		public double vatadjust { get; set; }
		public double adjust { get; set; }
		public float net { get; set; }
		public string totalamountinwords { get; set; }
		public string particular { get; set; }
		public string subdept { get; set; }
		/// <summary>
		/// bs_date and bs_billdate are strings rather than DateTime, so nothing here checks or
		/// parses their format.
		/// </summary>
		public string bs_date { get; set; }
		public string bs_billdate { get; set; }
		public string bill_no { get; set; }
		public string username { get; set; }
		public float tds_amount { get; set; }
    }

}
