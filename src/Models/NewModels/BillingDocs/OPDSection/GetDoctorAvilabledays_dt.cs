/*
 * Pairs two strings per instance. Here sn is text, not a number.
 */
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class GetDoctorAvilabledays_dt
    {
        public string sn { get; set; }
        public string dayname { get; set; }
    }
}
