/*
 * Five plain data classes for a maternal and newborn card, each carrying an int hospid and no
 * behaviour. PrevPreg_dt and PregDetails_dt also carry an int sn next to hospid, which the other
 * three classes lack. Most dates are nullable DateTime?, so an absent date stays null instead of
 * becoming DateTime.MinValue. ChildBirthDetails_dt.ddate is the one non-nullable date in this
 * file.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.MaternalNewbornHealthCard
{
    public class PrevPreg_dt
    {
        /// <summary>
        /// sn is a plain int with no generation here; it is 0 unless the caller sets it.
        /// </summary>
        public int sn { get; set; }
        public int hospid { get; set; }
        /// <summary>
        /// alive, dead, premature, twins and abortion are independent bools, so nothing here stops
        /// more than one, or none, from being true.
        /// </summary>
        public bool alive { get; set; }
        public bool dead { get; set; }
        public bool premature { get; set; }
        public bool twins { get; set; }
        public bool abortion { get; set; }
        public string gender { get; set; }
        public int age { get; set; }
        public string complication { get; set; }
        public string delivery_type { get; set; }
    }

    public class LabTest_dt
    {
        public int hospid { get; set; }
        public DateTime? ddate { get; set; }
        /// <summary>
        /// Every lab result is free text, so units and formats are not checked; only ddate is
        /// typed, and it may be null.
        /// </summary>
        public string hb { get; set; }
        public string albumin { get; set; }
        public string protein { get; set; }
        public string sugar { get; set; }
        public string blood_sugar { get; set; }
        public string hbsag { get; set; }
        public string vdrl { get; set; }
        public string retro_virus { get; set; }
        public string other { get; set; }
    }

    public class PregDetails_dt
    {
        public int sn { get; set; }
        public int hospid { get; set; }
        public DateTime? ddate { get; set; }
        /// <summary>
        /// weight, bp and uterus_height are floats, so bp is held as a single number; values are
        /// stored as given.
        /// </summary>
        public float weight { get; set; }
        public bool blood_deficiency { get; set; }
        public bool hand_swell { get; set; }
        public bool face_swell { get; set; }
        public float bp { get; set; }
        public int duration { get; set; }
        public float uterus_height { get; set; }
        public string pregestation { get; set; }
        public int heart_rate { get; set; }
        public string preg_complication { get; set; }
        /// <summary>
        /// return_date is a string, unlike the DateTime? ddate above, so it is not parsed or
        /// checked as a date.
        /// </summary>
        public string return_date { get; set; }
        public int iron_tab { get; set; }
        public int calcium { get; set; }
        public string consultant_name { get; set; }
        public string orgname { get; set; }
    }
    public class ChildBirthDetails_dt
    {
        public int hospid { get; set; }
        /// <summary>
        /// ddate becomes DateTime.MinValue if unset, whereas every other date in this class is
        /// DateTime? and stays null.
        /// </summary>
        public DateTime ddate { get; set; }
        public int preg_count { get; set; }
        public DateTime? lmp_date { get; set; }
        public DateTime? edd { get; set; }
        public string health_problems { get; set; }
        public int previous_td_count { get; set; }
        public DateTime? vitamin_date { get; set; }
        public int iron { get; set; }
        public int td_regno { get; set; }
        public DateTime? td_firstdate { get; set; }
        public DateTime? td_seconddate { get; set; }
        public DateTime? td_thirddate { get; set; }
        public DateTime? wormmedicine_date { get; set; }
        public DateTime? admit_date { get; set; }
        public DateTime? childbirth_date { get; set; }
        public DateTime? discharge_date { get; set; }
        /// <summary>
        /// delivery_condition, presentation, delivery_location, delivery_type and
        /// delivery_personnel_designation are ints defaulting to 0. This class gives their numbers
        /// no meaning.
        /// </summary>
        public int delivery_condition { get; set; }
        public int presentation { get; set; }
        public int delivery_location { get; set; }
        public string delivery_orgname { get; set; }
        public int delivery_type { get; set; }
        public string delivery_complication { get; set; }
        public string treatment { get; set; }
        /// <summary>
        /// The birth counts are separate ints, and nothing here checks that they add up to one
        /// another.
        /// </summary>
        public int fresh_stillbirth { get; set; }
        public int macerated_stillbirth { get; set; }
        public int premature_birth_count { get; set; }
        public int full_term_count { get; set; }
        public int son { get; set; }
        public float son_weight { get; set; }
        public int daughter { get; set; }
        public float daughter_weight { get; set; }
        /// <summary>
        /// The newborn problem and anomaly flags are independent bools defaulting to false.
        /// </summary>
        public bool infection { get; set; }
        public bool asphyxia { get; set; }
        public bool hypothermia { get; set; }
        public bool jaundice { get; set; }
        public bool other { get; set; }
        public bool anomalies_major { get; set; }
        public bool anomalies_minor { get; set; }
        public bool anomalies_other { get; set; }
        public float pregnancy_allowance { get; set; }
        public string delivery_personnel { get; set; }
        public int delivery_personnel_designation { get; set; }
        public string orgname { get; set; }
        public string card_prepared_by { get; set; }
        public string designation { get; set; }
        public DateTime? card_date { get; set; }
        public string org_number { get; set; }
        public string ambulance_number { get; set; }
    }
    /// <summary>
    /// Unlike ChildBirthDetails_dt, delivery_location here is a string rather than an int, and
    /// checkup_type is free text.
    /// </summary>
    public class PNCDetails_dt
    {
        public int hospid { get; set; }
        public string checkup_type { get; set; }
        public DateTime? ddate { get; set; }
        public string delivery_location { get; set; }
        public string mother_condition { get; set; }
        public string child_condition { get; set; }
        public string treatment { get; set; }
        public string contraceptive { get; set; }
        public string personnel_name { get; set; }
    }
}
