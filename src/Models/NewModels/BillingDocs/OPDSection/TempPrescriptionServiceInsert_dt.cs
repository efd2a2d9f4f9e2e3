/*
 * Carries integer servid, id and userid plus a servname string; unset integers read 0.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class TempPrescriptionServiceInsert_dt
    {
        public int servid { get; set; }
        public int userid { get; set; }
        public string servname { get; set; }
        public int id { get; set; }
        
    }
}
