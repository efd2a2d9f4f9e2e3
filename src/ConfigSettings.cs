/*
 * Gives the code named string properties over the appSettings of Web.config through one shared
 * instance. No property caches its value: each one reads its key again through Setting on every
 * access, so it returns whatever ConfigurationManager holds at that moment.
 */
using System.Configuration;

namespace belmedor.api.Belmedor
{
    /// <summary>
    /// The settings of this installation, read from the appSettings of Web.config under the
    /// names the code uses.
    /// </summary>
    public class ConfigSettings
    {
        /// <summary>
        /// A single shared instance, which holds no values of its own because every property reads
        /// configuration when it is accessed.
        /// </summary>
        public static ConfigSettings Current { get; } = new ConfigSettings();

        /// <summary>
        /// Every property goes through here, so a key that appSettings lacks gives null rather than
        /// an exception, and callers must be ready for null.
        /// </summary>
        private static string Setting(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }

        /// <summary>
        /// The key that must appear in Web.config is the string passed to Setting, not the property
        /// name.
        /// </summary>
        public string ChangePasswordAppFullUrl => Setting("ChangePasswordAppFullUrl");
        public string claim_system => Setting("claim_system");
        public string DOCTOR_CONFIRM => Setting("DOCTOR_CONFIRM");
        public string EmailFromDispaly => Setting("EmailFromDispaly");
        public string ESEWA_EPAY_URL => Setting("ESEWA_EPAY_URL");
        public string HashSalt => Setting("HashSalt");
        public string hib_api_url => Setting("hib_api_url");
        /// <summary>
        /// This is a separate key from hib_api_url: the trailing underscore is part of the name, so
        /// the two can hold different values.
        /// </summary>
        public string hib_api_url_ => Setting("hib_api_url_");
        public string hib_claim_password => Setting("hib_claim_password");
        public string hib_claim_username => Setting("hib_claim_username");
        public string hib_HealthcareService => Setting("hib_HealthcareService");
        public string hib_password => Setting("hib_password");
        public string hib_Practitioner => Setting("hib_Practitioner");
        public string hib_PractitionerRole => Setting("hib_PractitionerRole");
        public string hib_request_header_key => Setting("hib_request_header_key");
        public string hib_request_header_value => Setting("hib_request_header_value");
        public string hib_username => Setting("hib_username");
        public string office_emailaddress => Setting("office_emailaddress");
        public string OhterDatabase => Setting("OhterDatabase");
        public string SmsFirmName => Setting("SmsFirmName");
        public string SmsFrom => Setting("SmsFrom");
        public string SmsToken => Setting("SmsToken");
        public string ssf_api_url => Setting("ssf_api_url");
        /// <summary>
        /// Likewise a separate key from ssf_api_url, told apart only by the trailing underscore.
        /// </summary>
        public string ssf_api_url_ => Setting("ssf_api_url_");
        public string ssf_HealthcareService => Setting("ssf_HealthcareService");
        public string ssf_password => Setting("ssf_password");
        public string ssf_Practitioner => Setting("ssf_Practitioner");
        public string ssf_PractitionerRole => Setting("ssf_PractitionerRole");
        public string ssf_request_header_key => Setting("ssf_request_header_key");
        public string ssf_request_header_value => Setting("ssf_request_header_value");
        public string ssf_username => Setting("ssf_username");
    }
}
