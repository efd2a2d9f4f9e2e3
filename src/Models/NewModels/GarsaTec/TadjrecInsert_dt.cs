/*
 * Holds the values for one stock adjustment line: item and unit codes, batch and expiry,
 * quantities, several prices and tax amounts, the firm, purchase date and store, and at the end
 * user, login and session identifiers.
 */
using System;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class TadjrecInsert_dt
    {
		public int id { get; set; }
		public int md_code { get; set; }
		/// <summary>
		/// unit here is an int, unlike the string unit in the report rows.
		/// </summary>
		public int unit { get; set; }
		public int compcode { get; set; }
		public int nid { get; set; }
		public string batch { get; set; }
		public DateTime exp_date { get; set; }
		/// <summary>
		/// qty and free are double while the prices and amounts below are float, so multiplying a
		/// float price by qty gives a double that needs a cast to store in amount.
		/// </summary>
		public double qty { get; set; }
		public double free { get; set; }
		public float truerate { get; set; }
		public float i_price { get; set; }
		public float c_price { get; set; }
		public float s_price { get; set; }
		public float rate { get; set; }
		public float mrp { get; set; }
		public float amount { get; set; }
		public float excise { get; set; }
		public float vatamt { get; set; }
		public float disco { get; set; }
		public string type { get; set; }
		public float custom { get; set; }
		public int firm { get; set; }
		public DateTime purdate { get; set; }
		public string mrnno { get; set; }
		public string remarks { get; set; }
		public int store { get; set; }
		public double t_price { get; set; }
		public int ac_code { get; set; }
		public int userid { get; set; }
		public int login_id { get; set; }
		public int session_id { get; set; }
    }
}
