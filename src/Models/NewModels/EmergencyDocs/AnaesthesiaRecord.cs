/*
 * Shapes for anaesthesia records, where deletes and detail inserts key on an int record_id, while
 * the detail read shape returns sn and details and carries no record_id.
 */
namespace belmedor.api.Belmedor.Models.NewModels.EmergencyDocs
{

    public class AnaesthesiaRecordDelete_dt
    {
        public int record_id { get; set; }
    }

    public class AnaesthesiaRecordDetailsInsert_dt
    {
        public int record_id { get; set; }
        public string details { get; set; }
    }

    public class AnaesthesiaRecordDetailsGetdata_dt
    {
        public int sn { get; set; }
        public string details { get; set; }
    }

    public class AnaesthesiaRecordDetailsDelete_dt
    {
        public int record_id { get; set; }

    }
}
