/*
 * Produces a report code by hashing the configured address and company, the user's name and id,
 * the report name and today's date with the configured salt, so the code changes when the date
 * does.
 */
using belmedor.api.Belmedor.Helpers;
using System;

namespace belmedor.api.Belmedor.Functions
{
    public class ReportGenerateCode
    {
        private readonly CryptographyHelper _cryptographyHelper;
        public ReportGenerateCode()
        {
            _cryptographyHelper = new CryptographyHelper();

        }
        public string ReportCode(int userid,string username,string reportname)
        {
            string Comp_ = ConfigValues.ConfigValue("COMPANY1");
            string Addr_ = ConfigValues.ConfigValue("ADDRESS");
            // In a custom format, '/' is the current culture's date separator, so the hashed text
            // can differ between cultures.
            string UID_ = DateTime.Now.ToString("yyyy/MM/dd");
            var strtxt = Addr_ + " " + Comp_ + " " + username + " " + userid.ToString() + " " + reportname + " " + UID_;
            var hashValue = _cryptographyHelper.GenerateHash(strtxt,ConfigSettings.Current.HashSalt);
            return hashValue;
        }
    }
}
