/*
 * Holds the user, login and session identifiers with the adjustment values extra, rd, discount,
 * VAT adjust, VAT free, adjust and a cc_inc switch.
 */
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class tPurchdetUpdate_dt
    {
		public int userid { get; set; }
		public int login_id { get; set; }
		public int session_id { get; set; }
		public double extra { get; set; }
		public double rd { get; set; }
		public double discount { get; set; }
		public double vat_adjust { get; set; }
		public double vat_free { get; set; }
		public double adjust { get; set; }
		/// <summary>
		/// cc_inc is an int, unlike the double money fields above it.
		/// </summary>
		public int cc_inc { get; set; }
    }
}
