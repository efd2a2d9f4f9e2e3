/*
 * Holds one report row of member, organisation and department fields as plain settable properties
 * with no logic; bs_date is a string, not a DateTime.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace belmedor.api.Belmedor.Models.NewModels.Module_Tables
{
    public class MemberSetupReport_dt
    {

        public int hospid { get; set; }
        public string pname { get; set; }
        public int orgid { get; set; }
        public string orgname { get; set; }
        public int dptid { get; set; }
        public string department { get; set; }
        public string bs_date { get; set; }

    }
}
