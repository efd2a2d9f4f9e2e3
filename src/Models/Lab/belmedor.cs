using System.Data.Common;
using System.Data.SqlClient;
using System.Transactions;

namespace belmedor.api.Belmedor.Models.Lab
{
    /// <summary>
    /// Pairs an integer sn with the antibiotic text; AntibioticsInsert_dt below has only the text
    /// and no sn.
    /// </summary>
    public class Antibiotics_dt
    {
        public int sn { get; set; }
        public string antibiotics { get; set; }
    }
    public class AntibioticsInsert_dt
    {
        public string antibiotics { get; set; }
    }
    /// <summary>
    /// Follows the same pattern: the sn integer plus two text fields, while bacteriaInsert_dto
    /// keeps only the two text fields.
    /// </summary>
    public class bacteriaselect_dto
    {
        public int sn { get; set; }
        public string bacterianame { get; set; }
        public string result_type { get; set; }
    }
    public class bacteriaInsert_dto
    {
        public string bacterianame { get; set; }
        public string result_type { get; set; }
    }
    /// <summary>
    /// Holds a lab detail row with typed values: integers, decimal day bounds and bool flags, while
    /// minvalue and maxvalue stay as text rather than numbers.
    /// </summary>
    public class LabDetail_dt
    {
        public int sn { get; set; }
        public int servid { get; set; }
        public string particular { get; set; }
        public string sex { get; set; }
        public string minvalue { get; set; }
        public string maxvalue { get; set; }
        public string unit { get; set; }
        public int datatype { get; set; }
        /// <summary>
        /// Being decimal, minday and maxday can carry fractional day counts.
        /// </summary>
        public decimal minday { get; set; }
        public decimal maxday { get; set; }
        public string remarks { get; set; }
        public bool age { get; set; }
        public int serial { get; set; }
        public int lab_params_check { get; set; }
        public string detail { get; set; }
        public int range { get; set; }
        public string result { get; set; }
        public string specialrange { get; set; }
        public bool inactive { get; set; }
        public string ref_code { get; set; }
        /// <summary>
        /// These four members, from calculation through special_sign, and datatypedetail, have no
        /// counterpart in LabDetailInsert_dt.
        /// </summary>
        public bool calculation { get; set; }
        public decimal cal_number { get; set; }
        public string special_sign { get; set; }
        public bool child { get; set; }
        public string datatypedetail { get; set; }
    }
    /// <summary>
    /// Nearly every value here is a string, including sn, servid and the numeric and flag fields,
    /// so each must be converted before it matches LabDetail_dt's typed properties.
    /// </summary>
    public class LabDetailInsert_dt
    {
        /// <summary>
        /// mode has no matching property in LabDetail_dt.
        /// </summary>
        public string mode { get; set; }
        public string sn { get; set; }
        public string servid { get; set; }
        public string PARTICULAR { get; set; }
        public string SEX { get; set; }
        public string MINVALUE { get; set; }
        public string MAXVALUE { get; set; }
        public string UNIT { get; set; }
        public string DATATYPE { get; set; }
        public string MINDAY { get; set; }
        public string MAXDAY { get; set; }
        public string REMARKS { get; set; }
        public string AGE { get; set; }
        public string serial { get; set; }
        public string LAB_PARAMS_CHECK { get; set; }
        public string detail { get; set; }
        public string range { get; set; }
        public string result { get; set; }
        public string inactive { get; set; }
        public string specialrange { get; set; }
        public string ref_code { get; set; }
        /// <summary>
        /// child is the only property in this class that is not a string.
        /// </summary>
        public bool child { get; set; }
    }

}
