/*
 * Three plain data classes for register reporting. HmisReport_dt is one row with patient details,
 * a service type and a net amount. HmisPatient_dt and HmisServicetype_dt hold only integer counts
 * with no per-patient detail. None of them computes anything, so every count and total is whatever
 * the filling code puts in.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.MasterRegister
{
    public class HmisReport_dt
    {
        public int hospid { get; set; }
        public bool newmember { get; set; }
        public string inv_no { get; set; }
        public string pname { get; set; }
        public string ethinic_code { get; set; }
        public string ethinics { get; set; }
        public string sex { get; set; }
        /// <summary>
        /// age is a double here, unlike the int age fields in the other register classes, so
        /// fractional values are kept.
        /// </summary>
        public double age { get; set; }
        public string district { get; set; }
        public string nagar_vdc { get; set; }
        public string nagar_vdc_type { get; set; }
        public string telephone { get; set; }
        public int service_type_id { get; set; }
        public string service_type { get; set; }
        public string referer { get; set; }
        public string wardno { get; set; }
        public double net { get; set; }
    }

    public class HmisPatient_dt
    {
        public string sex { get; set; }
        /// <summary>
        /// The age buckets and their new* counterparts are independent ints; total and newtotal are
        /// not derived from them in this class.
        /// </summary>
        public int age09 { get; set; }
        public int age14 { get; set; }
        public int age19 { get; set; }
        public int age59 { get; set; }
        public int age60 { get; set; }
        public int age70 { get; set; }
        public int total { get; set; }
        public int newage09 { get; set; }
        public int newage14 { get; set; }
        public int newage19 { get; set; }
        public int newage59 { get; set; }
        public int newage60 { get; set; }
        public int newage70 { get; set; }
        public int newtotal { get; set; }
        public int dalits { get; set; }
        public int janajati { get; set; }
        public int madheshi { get; set; }
        public int muslim { get; set; }
        public int brahmanchhetri { get; set; }
        public int others { get; set; }
    }

    public class HmisServicetype_dt
    {
        public int service_type_id { get; set; }
        public string service_type { get; set; }
        /// <summary>
        /// total is a plain stored count for one service_type_id and is not computed here.
        /// </summary>
        public int total { get; set; }
    }
}
