/*
 * Delete shapes for admission records and their details, each holding only an int admission_id.
 */
namespace belmedor.api.Belmedor.Models.NewModels.EmergencyDocs
{
    public class AdmissionRecordsdetailsDelete_dt
    {
        public int admission_id { get; set; }
    }

    public class AdmissionRecordsDelete_dt
    {
        public int admission_id { get; set; }
    }
}
