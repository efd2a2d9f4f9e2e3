/*
 * Plain data holders for a face sheet, each with an int hospid and no behaviour. FaceSheet_dt
 * gathers counts, ages, yes/no flags and free text in one flat record. FaceSheetTreatment_dt is a
 * separate small record of a dated complaint and treatment with a return date. Any check between
 * fields is left to the code that fills these classes.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.FaceSheet
{
    public class FaceSheet_dt
    {
        public int hospid { get; set; }
        /// <summary>
        /// son_count and daughter_count are not tied to the four fixed age slots per sex. A count
        /// of 5 still has only four age fields, and unused slots read 0.
        /// </summary>
        public int son_count { get; set; }
        public int daughter_count { get; set; }
        public int son1_age { get; set; }
        public int son2_age { get; set; }
        public int son3_age { get; set; }
        public int son4_age { get; set; }
        public int daughter1_age { get; set; }
        public int daughter2_age { get; set; }
        public int daughter3_age { get; set; }
        public int daughter4_age { get; set; }
        public string birth_remarks { get; set; }
        /// <summary>
        /// last_menstruation and start_date are non-nullable DateTime and read DateTime.MinValue
        /// when not supplied.
        /// </summary>
        public DateTime last_menstruation { get; set; }
        /// <summary>
        /// Each bool flag defaults to false, so an unset flag and an explicit no look the same.
        /// </summary>
        public bool pills { get; set; }
        public bool depoprovera { get; set; }
        public bool iucd { get; set; }
        public bool implant { get; set; }
        public bool sayanapress { get; set; }
        public string others_contraceptive { get; set; }
        public bool contraceptive_not_used { get; set; }
        public bool child_birth { get; set; }
        public bool health_problems { get; set; }
        public bool unnecessary { get; set; }
        public string others { get; set; }
        public bool leg_swell_and_fast_breathing { get; set; }
        public bool leg_swell_and_pain { get; set; }
        public bool monthly_menstruation { get; set; }
        public bool bleeding { get; set; }
        public string bleeding_qty { get; set; }
        public bool jaundice { get; set; }
        public bool diabetes { get; set; }
        public bool severe_headache { get; set; }
        public bool breasts_lumps { get; set; }
        public bool lower_abdominal_pain { get; set; }
        public bool water_discharge { get; set; }
        public bool uterus_checkup { get; set; }
        public string contraceptive_name { get; set; }
        public DateTime start_date { get; set; }
        public string doctor_name { get; set; }
        public string contraceptive_remarks { get; set; }
    }

    public class FaceSheetTreatment_dt
    {
        public int hospid { get; set; }
        public DateTime ddate { get; set; }
        public string complain { get; set; }
        public string treatment { get; set; }
        /// <summary>
        /// return_date is non-nullable, so an entry with no return set carries DateTime.MinValue,
        /// and nothing here checks it is after ddate.
        /// </summary>
        public DateTime return_date { get; set; }
    }
}
