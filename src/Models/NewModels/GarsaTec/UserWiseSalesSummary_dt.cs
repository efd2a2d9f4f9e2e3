/*
 * Defines a per-user row and a totals row that share the same six double amounts: namount,
 * ndiscount, cc_charge, cc_free, nvat and net. The totals type leaves out userid and username.
 * Because the field names and types match, values from per-user rows can be added into a totals
 * instance field by field with no conversion. Every amount is double, and no field is computed
 * from the others, so net is never checked against namount, ndiscount or nvat.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class UserWiseSalesSummary_dt
    {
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
        public double namount
        {
            get;
            set;
        }
        public double ndiscount
        {
            get;
            set;
        }
        public double cc_charge
        {
            get;
            set;
        }
        public double cc_free
        {
            get;
            set;
        }
        public double nvat
        {
            get;
            set;
        }
        public double net
        {
            get;
            set;
        }
    }
    public class UserWiseSalesSummarySum_dt
    {
        public double namount
        {
            get;
            set;
        }
        public double ndiscount
        {
            get;
            set;
        }
        public double cc_charge
        {
            get;
            set;
        }
        public double cc_free
        {
            get;
            set;
        }
        public double nvat
        {
            get;
            set;
        }
        public double net
        {
            get;
            set;
        }
    }
}
