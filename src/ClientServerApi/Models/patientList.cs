namespace ClientServerApi.Models
{
    /// <summary>
    /// An insurance patient as read from the FHIR Patient resource and stored with
    /// sp_ssf_patientInsert (claim_system is SSF or HIB).
    /// </summary>
    public class patientList
    {
        public string id { get; set; }
        public string ssf_identity { get; set; }
        public string family { get; set; }
        public string given { get; set; }
        public string address { get; set; }
        public string birthdate { get; set; }
        public string gender { get; set; }
        public string telephone { get; set; }
        public string email { get; set; }
        public string claim_system { get; set; }
        public string photo { get; set; }
        public string FSP { get; set; }
        public string District { get; set; }
        public string RegistrationDate { get; set; }
    }
}
