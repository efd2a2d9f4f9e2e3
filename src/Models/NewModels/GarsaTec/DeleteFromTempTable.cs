/*
 * Two parameter classes that carry the same user, login and session identifiers; the first also
 * has an empty flag, and the second has no other field.
 */
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public  class DeleteFromTempTable_dt
    {
		public bool empty { get; set; }
		public int userid { get; set; }
		public int login_id { get; set; }
		public int session_id { get; set; }
    }

    public  class DeleteAllFromTempTable_dt
    {
		public int userid { get; set; }
		public int login_id { get; set; }
		public int session_id { get; set; }
    }
}
