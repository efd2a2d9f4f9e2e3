/*
 * Holds one report entry: integers sn and serial, text report, report_description and report_type,
 * and boolean flags for daterange, company, ac_code and party search and for excel and new_excel
 * output.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class CrystalReportcallSelect_dt
    {
        public int sn { get; set; }
        public string report { get; set; }
        public string report_description { get; set; }
        /// <summary>
        /// Each flag is a non-nullable bool, so an unset flag reads as false.
        /// </summary>
        public bool daterange { get; set; }
        public bool company_search { get; set; }
        public bool ac_code_search { get; set; }
        public bool party_search { get; set; }
        public string report_type { get; set; }
        public int serial { get; set; }
        public bool excel { get; set; }
        public bool new_excel { get; set; }
    }
}
