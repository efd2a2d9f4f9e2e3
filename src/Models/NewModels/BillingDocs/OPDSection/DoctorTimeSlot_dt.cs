/*
 * Holds one time slot as a string, which is null until set.
 */
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class DoctorTimeSlot_dt
    {
        public string timeslot { get; set; }
    }
}
