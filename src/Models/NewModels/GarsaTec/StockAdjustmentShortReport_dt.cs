/*
 * Holds one line of a short stock adjustment report: item, batch, expiry, quantity, rate and
 * amount, plus header text such as the total in words, notes, user and firm.
 */
using System;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class StockAdjustmentShortReport_dt
    {
		public DateTime ddate { get; set; }
		public string inv_no { get; set; }
		public int md_code { get; set; }
		public string prodname { get; set; }
		public string unit { get; set; }
		public string batch { get; set; }
		public DateTime exp_date { get; set; }
		public int qty { get; set; }
		public double rate { get; set; }
		public double amount { get; set; }
		public string type { get; set; }
		public string remarks { get; set; }
		/// <summary>
		/// totalamount is float while amount above is double, so copying a double sum into it needs
		/// a cast and loses precision.
		/// </summary>
		public float totalamount { get; set; }
		public string totalamountinwords { get; set; }
		public string billtime { get; set; }
		public string naration { get; set; }
		public string note { get; set; }
		public string bs_date { get; set; }
		public string username { get; set; }
		public string firmname { get; set; }
		public string particular { get; set; }
    }
}
