/*
 * Holds two DateTime values, init and final, plus four ints: firm, new_userid, login_id and
 * session_id. Unset dates read as DateTime.MinValue and unset ints as 0.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    using System;
    using System.Web;

    public class UserwiseCashSummaryInsert_dt
    {
        public DateTime init
        {
            get;
            set;
        }
        public DateTime final
        {
            get;
            set;
        }
        public int firm
        {
            get;
            set;
        }
        public int new_userid
        {
            get;
            set;
        }
        public int login_id
        {
            get;
            set;
        }
        public int session_id
        {
            get;
            set;
        }
    }
}
