/*
 * Holds one per-user row: sn, userid and username, followed by thirteen double amounts, sales
 * through diff. Nothing here is derived, so net, cash_received, handover and diff keep whatever
 * values are assigned, and this type never checks that diff agrees with the other amounts. All
 * amounts are double and keep about fifteen significant digits, more than the float fields of the
 * invoice row.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    using System.Web;

    public class UserwiseCashSummarySum_dt
    {
        public int sn
        {
            get;
            set;
        }
        public int userid
        {
            get;
            set;
        }
        public string username
        {
            get;
            set;
        }
        public double sales
        {
            get;
            set;
        }
        public double card
        {
            get;
            set;
        }
        public double receipt
        {
            get;
            set;
        }
        public double drnote
        {
            get;
            set;
        }
        public double cashin
        {
            get;
            set;
        }
        public double rsales
        {
            get;
            set;
        }
        public double cashout
        {
            get;
            set;
        }
        public double crnote
        {
            get;
            set;
        }
        public double purch
        {
            get;
            set;
        }
        public double net
        {
            get;
            set;
        }
        public double cash_received
        {
            get;
            set;
        }
        public double handover
        {
            get;
            set;
        }
        public double diff
        {
            get;
            set;
        }
    }
}
