/*
 * Holds one full ocular examination record as a flat set of public read-write auto-properties with
 * no behaviour of its own, so whatever fills or reads it does all the mapping and checking. Apart
 * from mrdno, ddate, hospid and cataract_tick, every finding comes as an od and an os variant.
 * Most groups share one shape: an overall tick for the side, then a tick for each listed
 * sub-finding, then an others tick paired with a free-text string. Because nothing is nullable
 * except the strings, an unset bool reads false, an unset int reads 0 and an unset DateTime reads
 * DateTime.MinValue, so a missing input looks the same as an explicit false or zero.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class OcularExaminationAll_dt
    {

        /// <summary>
        /// mrdno, ddate and hospid share names with the properties on the Insert, Update and Select
        /// classes, but this class has no userid, biltime or sn.
        /// </summary>
        public string mrdno { get; set; }
        /// <summary>
        /// ddate is a non-nullable DateTime, so an absent date cannot be null and falls back to
        /// DateTime.MinValue instead.
        /// </summary>
        public DateTime ddate { get; set; }
        /// <summary>
        /// hospid is a plain int and reads 0 when it is not supplied.
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// Proptosis is only a tick per side with no text, unlike eom just below, which pairs each
        /// tick with a free-text value.
        /// </summary>
        public bool proptosis_od_tick { get; set; }
        public bool proptosis_os_tick { get; set; }
        /// <summary>
        /// eom pairs a tick with a text value per side; nothing in the class ties the two, so text
        /// can be present while the tick is false.
        /// </summary>
        public bool eom_od_tick { get; set; }
        public string eom_od { get; set; }
        public bool eom_os_tick { get; set; }
        public string eom_os { get; set; }
        /// <summary>
        /// The lid group opens the common pattern: lid_od_tick for the side, one tick per
        /// sub-finding, then lid_others_od_tick with lid_others_od as its text. The os block below
        /// repeats it in the same order.
        /// </summary>
        public bool lid_od_tick { get; set; }
        public bool lid_dermato_od_tick { get; set; }
        public bool lid_xanthelasma_od_tick { get; set; }
        public bool lid_pbt_od_tick { get; set; }
        public bool lid_ptosis_od_tick { get; set; }
        public bool lid_entropion_od_tick { get; set; }
        public bool lid_ectropion_od_tick { get; set; }
        public bool lid_chalazion_od_tick { get; set; }
        public bool lid_stye_od_tick { get; set; }
        public bool lid_abscess_od_tick { get; set; }
        public bool lid_laceration_od_tick { get; set; }
        public bool lid_others_od_tick { get; set; }
        public string lid_others_od { get; set; }
        /// <summary>
        /// Same sub-flags in the same order as the od block above, so adding or renaming one on a
        /// side needs the matching change on the other.
        /// </summary>
        public bool lid_os_tick { get; set; }
        public bool lid_dermato_os_tick { get; set; }
        public bool lid_xanthelasma_os_tick { get; set; }
        public bool lid_pbt_os_tick { get; set; }
        public bool lid_ptosis_os_tick { get; set; }
        public bool lid_entropion_os_tick { get; set; }
        public bool lid_ectropion_os_tick { get; set; }
        public bool lid_chalazion_os_tick { get; set; }
        public bool lid_stye_os_tick { get; set; }
        public bool lid_abscess_os_tick { get; set; }
        public bool lid_laceration_os_tick { get; set; }
        public bool lid_others_os_tick { get; set; }
        public string lid_others_os { get; set; }
        /// <summary>
        /// The conjunct group follows the lid pattern with its own seven sub-flags, an od block
        /// then an os block of identical shape.
        /// </summary>
        public bool conjunct_od_tick { get; set; }
        public bool conjunct_congestion_od_tick { get; set; }
        public bool conjunct_nevus_od_tick { get; set; }
        public bool conjunct_bleb_od_tick { get; set; }
        public bool conjunct_laceration_od_tick { get; set; }
        public bool conjunct_deposteroid_od_tick { get; set; }
        public bool conjunct_ptery_od_tick { get; set; }
        public bool conjunct_ping_od_tick { get; set; }
        public bool conjunct_others_od_tick { get; set; }
        public string conjunct_others_od { get; set; }
        public bool conjunct_os_tick { get; set; }
        public bool conjunct_congestion_os_tick { get; set; }
        public bool conjunct_nevus_os_tick { get; set; }
        public bool conjunct_bleb_os_tick { get; set; }
        public bool conjunct_laceration_os_tick { get; set; }
        public bool conjunct_deposteroid_os_tick { get; set; }
        public bool conjunct_ptery_os_tick { get; set; }
        public bool conjunct_ping_os_tick { get; set; }
        public bool conjunct_others_os_tick { get; set; }
        public string conjunct_others_os { get; set; }
        /// <summary>
        /// The sclera group has five sub-flags plus the others tick and text per side.
        /// </summary>
        public bool sclera_od_tick { get; set; }
        public bool sclera_staphy_od_tick { get; set; }
        public bool sclera_ict_od_tick { get; set; }
        public bool sclera_thinning_od_tick { get; set; }
        public bool sclera_melting_od_tick { get; set; }
        public bool sclera_lacerat_od_tick { get; set; }
        public bool sclera_others_od_tick { get; set; }
        public string sclera_others_od { get; set; }
        public bool sclera_os_tick { get; set; }
        public bool sclera_staphy_os_tick { get; set; }
        public bool sclera_ict_os_tick { get; set; }
        public bool sclera_thinning_os_tick { get; set; }
        public bool sclera_melting_os_tick { get; set; }
        public bool sclera_lacerat_os_tick { get; set; }
        public bool sclera_others_os_tick { get; set; }
        public string sclera_others_os { get; set; }
        /// <summary>
        /// The cornea group uses the same sub-flag suffixes as the sclera group above, but they are
        /// separate properties, so setting one group leaves the other untouched.
        /// </summary>
        public bool cornea_od_tick { get; set; }
        public bool cornea_staphy_od_tick { get; set; }
        public bool cornea_ict_od_tick { get; set; }
        public bool cornea_thinning_od_tick { get; set; }
        public bool cornea_melting_od_tick { get; set; }
        public bool cornea_lacerat_od_tick { get; set; }
        public bool cornea_others_od_tick { get; set; }
        public string cornea_others_od { get; set; }
        public bool cornea_os_tick { get; set; }
        public bool cornea_staphy_os_tick { get; set; }
        public bool cornea_ict_os_tick { get; set; }
        public bool cornea_thinning_os_tick { get; set; }
        public bool cornea_melting_os_tick { get; set; }
        public bool cornea_lacerat_os_tick { get; set; }
        public bool cornea_others_os_tick { get; set; }
        public string cornea_others_os { get; set; }
        /// <summary>
        /// The anterchamb group is smaller: an overall tick, three sub-flags, then the others tick
        /// and text, per side.
        /// </summary>
        public bool anterchamb_od_tick { get; set; }
        public bool anterchamb_mh_od_tick { get; set; }
        public bool anterchamb_pc_od_tick { get; set; }
        public bool anterchamb_nf_od_tick { get; set; }
        public bool anterchamb_others_od_tick { get; set; }
        public string anterchamb_others_od { get; set; }
        public bool anterchamb_os_tick { get; set; }
        public bool anterchamb_mh_os_tick { get; set; }
        public bool anterchamb_pc_os_tick { get; set; }
        public bool anterchamb_nf_os_tick { get; set; }
        public bool anterchamb_others_os_tick { get; set; }
        public string anterchamb_others_os { get; set; }
        /// <summary>
        /// The iris group repeats the pattern with five sub-flags per side.
        /// </summary>
        public bool iris_od_tick { get; set; }
        public bool iris_hetero_od_tick { get; set; }
        public bool iris_atrophy_od_tick { get; set; }
        public bool iris_nevus_od_tick { get; set; }
        public bool iris_sid_od_tick { get; set; }
        public bool iris_anirid_od_tick { get; set; }
        public bool iris_others_od_tick { get; set; }
        public string iris_others_od { get; set; }
        public bool iris_os_tick { get; set; }
        public bool iris_hetero_os_tick { get; set; }
        public bool iris_atrophy_os_tick { get; set; }
        public bool iris_nevus_os_tick { get; set; }
        public bool iris_sid_os_tick { get; set; }
        public bool iris_anirid_os_tick { get; set; }
        public bool iris_others_os_tick { get; set; }
        public string iris_others_os { get; set; }
        /// <summary>
        /// pupil and pupil_rti below are separate groups of the same shape, each with five
        /// sub-flags plus an others tick and text per side.
        /// </summary>
        public bool pupil_od_tick { get; set; }
        public bool pupil_corecto_od_tick { get; set; }
        public bool pupil_polyco_od_tick { get; set; }
        public bool pupil_ppm_od_tick { get; set; }
        public bool pupil_ppi_od_tick { get; set; }
        public bool pupil_dsp_od_tick { get; set; }
        public bool pupil_others_od_tick { get; set; }
        public string pupil_others_od { get; set; }
        public bool pupil_os_tick { get; set; }
        public bool pupil_corecto_os_tick { get; set; }
        public bool pupil_polyco_os_tick { get; set; }
        public bool pupil_ppm_os_tick { get; set; }
        public bool pupil_ppi_os_tick { get; set; }
        public bool pupil_dsp_os_tick { get; set; }
        public bool pupil_others_os_tick { get; set; }
        public string pupil_others_os { get; set; }
        /// <summary>
        /// pupil_rti has its own overall tick, independent of pupil_od_tick, so either group can be
        /// set without the other.
        /// </summary>
        public bool pupil_rti_od_tick { get; set; }
        public bool pupil_rti_rapd_od_tick { get; set; }
        public bool pupil_rti_slugreact_od_tick { get; set; }
        public bool pupil_rti_hippus_od_tick { get; set; }
        public bool pupil_rti_aap_od_tick { get; set; }
        public bool pupil_rti_apd_od_tick { get; set; }
        public bool pupil_rti_others_od_tick { get; set; }
        public string pupil_rti_others_od { get; set; }
        public bool pupil_rti_os_tick { get; set; }
        public bool pupil_rti_rapd_os_tick { get; set; }
        public bool pupil_rti_slugreact_os_tick { get; set; }
        public bool pupil_rti_hippus_os_tick { get; set; }
        public bool pupil_rti_aap_os_tick { get; set; }
        public bool pupil_rti_apd_os_tick { get; set; }
        public bool pupil_rti_others_os_tick { get; set; }
        public string pupil_rti_others_os { get; set; }
        /// <summary>
        /// Lens status is three ticks per side with no overall tick and no text; nothing here stops
        /// more than one from being true.
        /// </summary>
        public bool lens_phakic_od_tick { get; set; }
        public bool lens_pseuphakic_od_tick { get; set; }
        public bool lens_aphakic_od_tick { get; set; }
        public bool lens_phakic_os_tick { get; set; }
        public bool lens_pseuphakic_os_tick { get; set; }
        public bool lens_aphakic_os_tick { get; set; }
        /// <summary>
        /// caps returns to the overall-tick pattern, with two sub-flags and an others tick and text
        /// per side.
        /// </summary>
        public bool caps_od_tick { get; set; }
        public bool caps_pseudo_od_tick { get; set; }
        public bool caps_pco_od_tick { get; set; }
        public bool caps_others_od_tick { get; set; }
        public string caps_others_od { get; set; }
        public bool caps_os_tick { get; set; }
        public bool caps_pseudo_os_tick { get; set; }
        public bool caps_pco_os_tick { get; set; }
        public bool caps_others_os_tick { get; set; }
        public string caps_others_os { get; set; }
        /// <summary>
        /// pos has four ticks per side, one of them none; none is an ordinary bool and does not
        /// clear the other three.
        /// </summary>
        public bool pos_phacod_od_tick { get; set; }
        public bool pos_sublux_od_tick { get; set; }
        public bool pos_disloc_od_tick { get; set; }
        public bool pos_none_od_tick { get; set; }
        public bool pos_phacod_os_tick { get; set; }
        public bool pos_sublux_os_tick { get; set; }
        public bool pos_disloc_os_tick { get; set; }
        public bool pos_none_os_tick { get; set; }
        /// <summary>
        /// cataract_tick is the only finding flag with no od or os variant, so it covers the record
        /// as a whole.
        /// </summary>
        public bool cataract_tick { get; set; }
        /// <summary>
        /// nucopal grading is one bool per grade, n0 to n4 plus notgrade, for each side; no
        /// property holds a single chosen grade, so several can be true at once.
        /// </summary>
        public bool nucopal_n0_od_tick { get; set; }
        public bool nucopal_n1_od_tick { get; set; }
        public bool nucopal_n2_od_tick { get; set; }
        public bool nucopal_n3_od_tick { get; set; }
        public bool nucopal_n4_od_tick { get; set; }
        public bool nucopal_notgrade_od_tick { get; set; }
        public bool nucopal_n0_os_tick { get; set; }
        public bool nucopal_n1_os_tick { get; set; }
        public bool nucopal_n2_os_tick { get; set; }
        public bool nucopal_n3_os_tick { get; set; }
        public bool nucopal_n4_os_tick { get; set; }
        public bool nucopal_notgrade_os_tick { get; set; }
        /// <summary>
        /// cortical grading has eight ticks per side, c0, ctr, c1 to c5 and notgrade, with ctr
        /// declared between c0 and c1.
        /// </summary>
        public bool cortical_c0_od_tick { get; set; }
        public bool cortical_ctr_od_tick { get; set; }
        public bool cortical_c1_od_tick { get; set; }
        public bool cortical_c2_od_tick { get; set; }
        public bool cortical_c3_od_tick { get; set; }
        public bool cortical_c4_od_tick { get; set; }
        public bool cortical_c5_od_tick { get; set; }
        public bool cortical_notgrade_od_tick { get; set; }
        public bool cortical_c0_os_tick { get; set; }
        public bool cortical_ctr_os_tick { get; set; }
        public bool cortical_c1_os_tick { get; set; }
        public bool cortical_c2_os_tick { get; set; }
        public bool cortical_c3_os_tick { get; set; }
        public bool cortical_c4_os_tick { get; set; }
        public bool cortical_c5_os_tick { get; set; }
        public bool cortical_notgrade_os_tick { get; set; }
        /// <summary>
        /// psc grading mirrors nucopal: p0 to p4 plus notgrade, six ticks per side.
        /// </summary>
        public bool psc_p0_od_tick { get; set; }
        public bool psc_p1_od_tick { get; set; }
        public bool psc_p2_od_tick { get; set; }
        public bool psc_p3_od_tick { get; set; }
        public bool psc_p4_od_tick { get; set; }
        public bool psc_notgrade_od_tick { get; set; }
        public bool psc_p0_os_tick { get; set; }
        public bool psc_p1_os_tick { get; set; }
        public bool psc_p2_os_tick { get; set; }
        public bool psc_p3_os_tick { get; set; }
        public bool psc_p4_os_tick { get; set; }
        public bool psc_notgrade_os_tick { get; set; }
        /// <summary>
        /// maturecat, and compact after it, are bare per-side ticks with no text.
        /// </summary>
        public bool maturecat_od_tick { get; set; }
        public bool maturecat_os_tick { get; set; }
        public bool compact_od_tick { get; set; }
        public bool compact_os_tick { get; set; }
        /// <summary>
        /// The vitreous group names its free-text item other rather than others, so anything
        /// matching by name must use vitreous_other_od and vitreous_other_os.
        /// </summary>
        public bool vitreous_od_tick { get; set; }
        public bool vitreous_pvd_od_tick { get; set; }
        public bool vitreous_vh_od_tick { get; set; }
        public bool vitreous_oparities_od_tick { get; set; }
        public bool vitreous_other_od_tick { get; set; }
        public string vitreous_other_od { get; set; }
        public bool vitreous_os_tick { get; set; }
        public bool vitreous_pvd_os_tick { get; set; }
        public bool vitreous_vh_os_tick { get; set; }
        public bool vitreous_oparities_os_tick { get; set; }
        public bool vitreous_other_os_tick { get; set; }
        public string vitreous_other_os { get; set; }
        /// <summary>
        /// The remarks strings are separate from the other text and have no tick of their own, so
        /// they can be filled whatever the ticks say.
        /// </summary>
        public string vitreous_remarks_od { get; set; }
        public string vitreous_remarks_os { get; set; }
        /// <summary>
        /// retina and disc declare both ticks before both texts, unlike the tick-then-text order
        /// per side used by eom, cdr, vessels and periphery.
        /// </summary>
        public bool retina_od_tick { get; set; }
        public bool retina_os_tick { get; set; }
        public string retina_od { get; set; }
        public string retina_os { get; set; }
        public bool disc_od_tick { get; set; }
        public bool disc_os_tick { get; set; }
        public string disc_od { get; set; }
        public string disc_os { get; set; }
        /// <summary>
        /// cdr is held as a string, so whatever form the caller sends is kept as text and not
        /// parsed or range-checked as a number.
        /// </summary>
        public bool cdr_od_tick { get; set; }
        public string cdr_od { get; set; }
        public bool cdr_os_tick { get; set; }
        public string cdr_os { get; set; }
        /// <summary>
        /// The macula group has four sub-flags and, like vitreous, names its free-text item other.
        /// </summary>
        public bool macula_od_tick { get; set; }
        public bool macula_erm_od_tick { get; set; }
        public bool macula_hole_od_tick { get; set; }
        public bool macula_hemorage_od_tick { get; set; }
        public bool macula_edema_od_tick { get; set; }
        public bool macula_other_od_tick { get; set; }
        public string macula_other_od { get; set; }
        public bool macula_os_tick { get; set; }
        public bool macula_erm_os_tick { get; set; }
        public bool macula_hole_os_tick { get; set; }
        public bool macula_hemorage_os_tick { get; set; }
        public bool macula_edema_os_tick { get; set; }
        public bool macula_other_os_tick { get; set; }
        public string macula_other_os { get; set; }
        /// <summary>
        /// vessels, and periphery after it, are a tick plus a text value per side, in the same
        /// shape as eom.
        /// </summary>
        public bool vessels_od_tick { get; set; }
        public string vessels_od { get; set; }
        public bool vessels_os_tick { get; set; }
        public string vessels_os { get; set; }
        public bool periphery_od_tick { get; set; }
        public string periphery_od { get; set; }
        public bool periphery_os_tick { get; set; }
        public string periphery_os { get; set; }
        /// <summary>
        /// The od tick is spelled tear_film while its text and both os properties are spelled
        /// tear_flim, so anything binding by name needs these exact spellings.
        /// </summary>
        public bool tear_film_od_tick { get; set; }
        public string tear_flim_od { get; set; }
        public bool tear_flim_os_tick { get; set; }
        public string tear_flim_os { get; set; }
        /// <summary>
        /// tbvt ends the record with the same tick-plus-text pair per side.
        /// </summary>
        public bool tbvt_od_tick { get; set; }
        public string tbvt_od { get; set; }
        public bool tbvt_os_tick { get; set; }
        public string tbvt_os { get; set; }

    }
}
