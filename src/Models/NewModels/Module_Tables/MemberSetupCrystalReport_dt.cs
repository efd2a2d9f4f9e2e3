/*
 * Holds one member setup report row as plain settable properties with no logic; here hospid is
 * text, while MemberSetupReport_dt holds it as an int.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace belmedor.api.Belmedor.Models.NewModels.Module_Tables
{
    public class MemberSetupCrystalReport_dt
    {
        public string orgname { get; set; }
        public int orgid { get; set; }
        public int id { get; set; }
        public string hospid { get; set; }
        public string pname { get; set; }
        public string cpname { get; set; }
        public string m_type { get; set; }
    }
}
