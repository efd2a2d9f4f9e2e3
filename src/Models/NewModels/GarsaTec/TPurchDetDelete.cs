/*
 * Three parameter classes for deleting rows: one selects by sn, one by md_code, both with the
 * user, login and session trio, and one carries only sn.
 */
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class TPurchDetDelete_dt
    {
		public int sn { get; set; }
		public int userid { get; set; }
		public int login_id { get; set; }
		public int session_id { get; set; }
    }

    public  class TPurchDetDeleteByMdcode_dt
    {
		public int md_code { get; set; }
		public int userid { get; set; }
		public int login_id { get; set; }
		public int session_id { get; set; }
    }

    /// <summary>
    /// Holds only sn, without the user, login and session fields that the other two classes carry.
    /// </summary>
    public  class TPurchDetDeleteBySN_dt
    {
		public int sn { get; set; }
    }
}
