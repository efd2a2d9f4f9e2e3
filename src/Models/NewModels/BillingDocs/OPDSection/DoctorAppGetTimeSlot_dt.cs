/*
 * Holds two times as plain strings. No parsing or ordering between them is enforced.
 */
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class DoctorAppGetTimeSlot_dt
    {
        public string intime { get; set; }
        public string outtime { get; set; }
    }
}
