/*
 * Holds one row of earlier batch data for an item: dates, invoice number, quantities, batch and
 * expiry, five prices and a discount.
 */
using System;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class GetOldBatch_dt
    {
		public string bs_date { get; set; }
		public string particular { get; set; }
		public DateTime ddate { get; set; }
		public string inv_no { get; set; }
		/// <summary>
		/// qty and free are single-precision float, while the prices below are double, so
		/// quantities hold fewer significant digits than prices.
		/// </summary>
		public float qty { get; set; }
		public float free { get; set; }
		public string batch { get; set; }
		public DateTime exp_date { get; set; }
		public double i_price { get; set; }
		public double c_price { get; set; }
		public double s_price { get; set; }
		public double mrp { get; set; }
		public double disc { get; set; }
		public string type { get; set; }
    }
}
