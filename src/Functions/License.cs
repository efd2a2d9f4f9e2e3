/*
 * Checks whether a firm name is one of four names fixed in code; LicenseCheckList is a plain
 * property holder declared beside it.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Functions
{
    public class License
    {
        public class LicenseCheckList
        {
            public int serial { get; set; }
            public string version { get; set; }
            public string firmname { get; set; }
            public string address { get; set; }
            public int staff { get; set; }
            public string expiry_date { get; set; }
        }
        public static  bool LicenseCheck(string firmname)
        {
            string[] firmlist = { "ALPHA MEDICAL CENTRE INC.",
                "BETA CARE GROUP INC.",
                "GAMMA WELLNESS PRACTICE INC.",
                "DELTA TRAINING INSTITUTE INC."

            };

            // The comparison is exact and case-sensitive, so a lower-case or space-padded name, or
            // null, returns false.
            bool exists = Array.Exists(firmlist, element => element == firmname);
            bool functionReturnValue = exists;
            return functionReturnValue;
        }
    }
}
