/*
 * Data classes for an outpatient register and its summary reports. OutpatientRegister_dt holds the
 * clinical fields of one entry. OutpatientRegisterGet_dt repeats all of them with the same names
 * and types and adds patient details such as pname, sex and age. HMISEthinicReport_dt,
 * HMISProbableTuberculosis_dt and HMISFreeServiceReport hold only int counts split by sex. None of
 * the classes computes anything.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.OutpatientRegister
{
    public class OutpatientRegister_dt
    {
        public int mrnno { get; set; }
        public int hospid { get; set; }
        public bool tb { get; set; }
        public string test { get; set; }
        public string provisional_diagnosis { get; set; }
        public string icd_code { get; set; }
        public string treatment { get; set; }
        public string surgical_procedure { get; set; }
        public bool violence { get; set; }
        /// <summary>
        /// free_code is an int defaulting to 0, and its values are not defined in this class.
        /// </summary>
        public int free_code { get; set; }
        public string referred_by { get; set; }
        public string referred_to { get; set; }
    }

    public class OutpatientRegisterGet_dt
    {
        public int hospid { get; set; }
        public string pname { get; set; }
        public string ethinic_code { get; set; }
        public string sex { get; set; }
        /// <summary>
        /// age is an int here while HmisReport_dt stores age as a double, so moving a value between
        /// them needs a conversion.
        /// </summary>
        public int age { get; set; }
        public string district { get; set; }
        public string nagar_vdc { get; set; }
        public string wardno { get; set; }
        public string telephone { get; set; }
        public int mrnno { get; set; }
        public bool tb { get; set; }
        public string test { get; set; }
        public string provisional_diagnosis { get; set; }
        public string icd_code { get; set; }
        public string treatment { get; set; }
        public string surgical_procedure { get; set; }
        public bool violence { get; set; }
        public int free_code { get; set; }
        public string referred_by { get; set; }
        public string referred_to { get; set; }
    }

    public class HMISEthinicReport_dt
    {
        public int dalitsfemale { get; set; }
        public int dalitsmale { get; set; }
        public int janajatifemale { get; set; }
        public int janajatimale { get; set; }
        public int madhesifemale { get; set; }
        public int madhesimale { get; set; }
        public int muslimfemale { get; set; }
        public int muslimmale { get; set; }
        public int brahminchhetrifemale { get; set; }
        public int brahminchhetrimale { get; set; }
        public int othersfemale { get; set; }
        public int othersmale { get; set; }
        /// <summary>
        /// totalfemale and totalmale are stored, not summed from the group fields, so they match
        /// only if the filling code makes them match.
        /// </summary>
        public int totalfemale { get; set; }
        public int totalmale { get; set; }
    }

    public class HMISProbableTuberculosis_dt
    {
        /// <summary>
        /// Only two counts, male and female, with no total field.
        /// </summary>
        public int male { get; set; }
        public int female { get; set; }

    }

    /// <summary>
    /// Same female/male pairing as HMISEthinicReport_dt, with stored totals that are not computed
    /// here.
    /// </summary>
    public class HMISFreeServiceReport
    {
        public int poorfemale { get; set; }
        public int poormale { get; set; }
        public int helplessfemale { get; set; }
        public int helplessmale { get; set; }
        public int disabledfemale { get; set; }
        public int disabledmale { get; set; }
        public int oldagefemale { get; set; }
        public int oldagemale { get; set; }
        public int healthvolunteerfemale { get; set; }
        public int healthvolunteermale { get; set; }
        public int othersfemale { get; set; }
        public int othersmale { get; set; }
        public int totalfemale { get; set; }
        public int totalmale { get; set; }
    }
}
