/*
 * Delete shapes for consent forms and their details, where consent_id is a string in the first and
 * an int in the second.
 */
namespace belmedor.api.Belmedor.Models.NewModels.EmergencyDocs
{
    public class ConsentFormDelete_dt
    {
        public string consent_id { get; set; }
    }


    public class ConsentFormDetailsDelete_dt
    {
        public int consent_id { get; set; }
    }


  
}
