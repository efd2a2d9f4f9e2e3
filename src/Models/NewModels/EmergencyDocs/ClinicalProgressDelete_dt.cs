/*
 * Delete shape for clinical progress entries, holding only an int sn.
 */
namespace belmedor.api.Belmedor.Models.NewModels.EmergencyDocs
{
    public class ClinicalProgressDelete_dt
    {
        public int sn { get; set; }
    }
}
