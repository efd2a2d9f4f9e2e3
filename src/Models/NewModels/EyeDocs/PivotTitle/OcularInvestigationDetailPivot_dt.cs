/*
 * Holds one flat record of eye-investigation results and does nothing else: every member is a
 * public auto-property, with no constructor, validation or behaviour, so the code that fills an
 * instance decides what each value means. Apart from the ddate timestamp and the two integers
 * clusterno and kesid, every member is a string, even where the name suggests a measurement, a
 * flag or a choice. Most tests appear as paired _od and _os blocks that mirror each other member
 * for member, followed by interpretation members for the same test. Nothing ties one member to
 * another, so keeping a test value consistent with its tick and specify members is left to the
 * caller.
 */
namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs.PivotTitle
{
    /// <summary>
    /// Every setter is public, so any holder of an instance can overwrite any member at any time. A
    /// new instance starts with null in every string member, 0 in both int members and
    /// DateTime.MinValue in ddate, because no initializers are given.
    /// </summary>
    public class OcularInvestigationDetailPivot_dt
    {
        /// <summary>
        /// DateTime is a value type, so an instance whose ddate was never assigned still reports
        /// DateTime.MinValue rather than null. Check for that value if an unset date must be
        /// detected.
        /// </summary>
        public System.DateTime ddate {get;set;}
        /// <summary>
        /// mrdno is text while clusterno and kesid are int. Leading zeros or non-digit characters
        /// in mrdno are kept exactly as assigned, but for the two ints, 0 is both a real value and
        /// the default, so an unset int cannot be told apart from one set to 0.
        /// </summary>
        public string mrdno {get;set;}
        public int clusterno {get;set;}
        public int kesid {get;set;}
        /// <summary>
        /// This block has a single ocular_invest_od value and no _os counterpart. Its five
        /// companion members also drop the _od infix used by every later block, so a loop or
        /// mapping that builds names as prefix + side + suffix would not find them.
        /// </summary>
        public string ocular_invest_od {get;set;}
        public string ocular_invest_media_tick {get;set;}
        public string ocular_invest_poor_tick {get;set;}
        public string ocular_invest_fixation_tick {get;set;}
        public string ocular_invest_other_tick {get;set;}
        public string ocular_invest_other_specify {get;set;}
        /// <summary>
        /// The dry-eye pair carries only the two per-side values, with none of the tick or specify
        /// companions that the neighbouring blocks have.
        /// </summary>
        public string dry_eye_test_od {get;set;}
        public string dry_eye_test_os {get;set;}
        /// <summary>
        /// Sets the basic per-side pattern of six members: the test value, then media, poor,
        /// fixation and other tick strings, then other_specify. The _os side repeats the same six,
        /// giving 12 Schirmer members in all.
        /// </summary>
        public string schirmer_test_od {get;set;}
        public string schirmer_od_media_tick {get;set;}
        public string schirmer_od_poor_tick {get;set;}
        public string schirmer_od_fixation_tick {get;set;}
        public string schirmer_od_other_tick {get;set;}
        public string schirmer_od_other_specify {get;set;}
        public string schirmer_test_os {get;set;}
        public string schirmer_os_media_tick {get;set;}
        public string schirmer_os_poor_tick {get;set;}
        public string schirmer_os_fixation_tick {get;set;}
        public string schirmer_os_other_tick {get;set;}
        public string schirmer_os_other_specify {get;set;}
        /// <summary>
        /// Amsler adds a _specify member right after the test value, making seven members per side
        /// (the value, _specify, four ticks and other_specify), or 14 for both sides.
        /// </summary>
        public string amsler_od {get;set;}
        public string amsler_od_specify {get;set;}
        public string amsler_od_media_tick {get;set;}
        public string amsler_od_poor_tick {get;set;}
        public string amsler_od_fixation_tick {get;set;}
        public string amsler_od_other_tick {get;set;}
        public string amsler_od_other_specify {get;set;}
        public string amsler_os {get;set;}
        public string amsler_os_specify {get;set;}
        public string amsler_os_media_tick {get;set;}
        public string amsler_os_poor_tick {get;set;}
        public string amsler_os_fixation_tick {get;set;}
        public string amsler_os_other_tick {get;set;}
        public string amsler_os_other_specify {get;set;}
        /// <summary>
        /// Duchrome uses the same seven-member Amsler layout per side. The spelling duchrome is the
        /// member name and must be kept as written wherever these members are matched by name.
        /// </summary>
        public string duchrome_od {get;set;}
        public string duchrome_od_specify {get;set;}
        public string duchrome_od_media_tick {get;set;}
        public string duchrome_od_poor_tick {get;set;}
        public string duchrome_od_fixation_tick {get;set;}
        public string duchrome_od_other_tick {get;set;}
        public string duchrome_od_other_specify {get;set;}
        public string duchrome_os {get;set;}
        public string duchrome_os_specify {get;set;}
        public string duchrome_os_media_tick {get;set;}
        public string duchrome_os_poor_tick {get;set;}
        public string duchrome_os_fixation_tick {get;set;}
        public string duchrome_os_other_tick {get;set;}
        public string duchrome_os_other_specify {get;set;}
        /// <summary>
        /// Colour vision repeats the seven-member layout per side, in the same order as Amsler and
        /// Duchrome.
        /// </summary>
        public string color_vision_od {get;set;}
        public string color_vision_od_specify {get;set;}
        public string color_vision_od_media_tick {get;set;}
        public string color_vision_od_poor_tick {get;set;}
        public string color_vision_od_fixation_tick {get;set;}
        public string color_vision_od_other_tick {get;set;}
        public string color_vision_od_other_specify {get;set;}
        public string color_vision_os {get;set;}
        public string color_vision_os_specify {get;set;}
        public string color_vision_os_media_tick {get;set;}
        public string color_vision_os_poor_tick {get;set;}
        public string color_vision_os_fixation_tick {get;set;}
        public string color_vision_os_other_tick {get;set;}
        public string color_vision_os_other_specify {get;set;}
        /// <summary>
        /// Also the seven-member layout, giving syring_prob the same 14 members as the three tests
        /// above it.
        /// </summary>
        public string syring_prob_od {get;set;}
        public string syring_prob_od_specify {get;set;}
        public string syring_prob_od_media_tick {get;set;}
        public string syring_prob_od_poor_tick {get;set;}
        public string syring_prob_od_fixation_tick {get;set;}
        public string syring_prob_od_other_tick {get;set;}
        public string syring_prob_od_other_specify {get;set;}
        public string syring_prob_os {get;set;}
        public string syring_prob_os_specify {get;set;}
        public string syring_prob_os_media_tick {get;set;}
        public string syring_prob_os_poor_tick {get;set;}
        public string syring_prob_os_fixation_tick {get;set;}
        public string syring_prob_os_other_tick {get;set;}
        public string syring_prob_os_other_specify {get;set;}
        /// <summary>
        /// Visual field adds eight result members after the six-member base: test_duration, mean,
        /// psd, fix_error, false_pos, false_neg, fovea and comment, for 14 per side. They are all
        /// strings, so any arithmetic or range check must parse them first, and empty or
        /// non-numeric text is not rejected here.
        /// </summary>
        public string visualfield_od {get;set;}
        public string visualfield_od_media_tick {get;set;}
        public string visualfield_od_poor_tick {get;set;}
        public string visualfield_od_fixation_tick {get;set;}
        public string visualfield_od_other_tick {get;set;}
        public string visualfield_od_other_specify {get;set;}
        public string visualfield_od_test_duration {get;set;}
        public string visualfield_od_mean {get;set;}
        public string visualfield_od_psd {get;set;}
        public string visualfield_od_fix_error {get;set;}
        public string visualfield_od_false_pos {get;set;}
        public string visualfield_od_false_neg {get;set;}
        public string visualfield_od_fovea {get;set;}
        public string visualfield_od_comment {get;set;}
        public string visualfield_os {get;set;}
        public string visualfield_os_media_tick {get;set;}
        public string visualfield_os_poor_tick {get;set;}
        public string visualfield_os_fixation_tick {get;set;}
        public string visualfield_os_other_tick {get;set;}
        public string visualfield_os_other_specify {get;set;}
        public string visualfield_os_test_duration {get;set;}
        public string visualfield_os_mean {get;set;}
        public string visualfield_os_psd {get;set;}
        public string visualfield_os_fix_error {get;set;}
        public string visualfield_os_false_pos {get;set;}
        public string visualfield_os_false_neg {get;set;}
        public string visualfield_os_fovea {get;set;}
        public string visualfield_os_comment {get;set;}
        /// <summary>
        /// Each side's interpretation has three members: a value, an option and a specify string
        /// for that option. No other interpretation group in this class has the option member.
        /// </summary>
        public string vf_interpretation_od {get;set;}
        public string vf_interpretation_option_od {get;set;}
        public string vf_interpretation_option_od_specify {get;set;}
        public string vf_interpretation_os {get;set;}
        public string vf_interpretation_option_os {get;set;}
        public string vf_interpretation_option_os_specify {get;set;}
        /// <summary>
        /// Like the ocular_invest block, this holds a single side only: the value plus the four
        /// ticks and other_specify, with no _os mirror.
        /// </summary>
        public string ant_seg_invest_od {get;set;}
        public string ant_seg_invest_od_media_tick {get;set;}
        public string ant_seg_invest_od_poor_tick {get;set;}
        public string ant_seg_invest_od_fixation_tick {get;set;}
        public string ant_seg_invest_od_other_tick {get;set;}
        public string ant_seg_invest_od_other_specify {get;set;}
        /// <summary>
        /// Corneal topography holds the value, then oct with its k1 and k2, then pachy with its k1
        /// and k2, then the usual four ticks and other_specify, for 12 members per side. The two
        /// k1/k2 pairs are separate members, so a reading entered under oct is not seen under
        /// pachy.
        /// </summary>
        public string cor_topography_od {get;set;}
        public string cor_topography_od_oct {get;set;}
        public string cor_topography_od_oct_k1 {get;set;}
        public string cor_topography_od_oct_k2 {get;set;}
        public string cor_topography_od_pachy {get;set;}
        public string cor_topography_od_pachy_k1 {get;set;}
        public string cor_topography_od_pachy_k2 {get;set;}
        public string cor_topography_od_media_tick {get;set;}
        public string cor_topography_od_poor_tick {get;set;}
        public string cor_topography_od_fixation_tick {get;set;}
        public string cor_topography_od_other_tick {get;set;}
        public string cor_topography_od_other_specify {get;set;}
        public string cor_topography_os {get;set;}
        public string cor_topography_os_oct {get;set;}
        public string cor_topography_os_oct_k1 {get;set;}
        public string cor_topography_os_oct_k2 {get;set;}
        public string cor_topography_os_pachy {get;set;}
        public string cor_topography_os_pachy_k1 {get;set;}
        public string cor_topography_os_pachy_k2 {get;set;}
        public string cor_topography_os_media_tick {get;set;}
        public string cor_topography_os_poor_tick {get;set;}
        public string cor_topography_os_fixation_tick {get;set;}
        public string cor_topography_os_other_tick {get;set;}
        public string cor_topography_os_other_specify {get;set;}
        /// <summary>
        /// The topography interpretation uses the simple form found in most later interpretation
        /// groups: one value and one specify string per side.
        /// </summary>
        public string cor_topo_interpretation_od {get;set;}
        public string cor_topo_interpretation_od_specify {get;set;}
        public string cor_topo_interpretation_os {get;set;}
        public string cor_topo_interpretation_os_specify {get;set;}
        /// <summary>
        /// Biometry keeps nine result strings per side (the value, k1, k2, axial_length, ac, lens,
        /// iol, constant and iol_power) before the four ticks and other_specify, for 14 per side.
        /// No relation between them, such as iol_power following from the others, is computed or
        /// checked here.
        /// </summary>
        public string biometry_od {get;set;}
        public string biometry_od_k1 {get;set;}
        public string biometry_od_k2 {get;set;}
        public string biometry_od_axial_length {get;set;}
        public string biometry_od_ac {get;set;}
        public string biometry_od_lens {get;set;}
        public string biometry_od_iol {get;set;}
        public string biometry_od_constant {get;set;}
        public string biometry_od_iol_power {get;set;}
        public string biometry_od_media_tick {get;set;}
        public string biometry_od_poor_tick {get;set;}
        public string biometry_od_fixation_tick {get;set;}
        public string biometry_od_other_tick {get;set;}
        public string biometry_od_other_specify {get;set;}
        public string biometry_os {get;set;}
        public string biometry_os_k1 {get;set;}
        public string biometry_os_k2 {get;set;}
        public string biometry_os_axial_length {get;set;}
        public string biometry_os_ac {get;set;}
        public string biometry_os_lens {get;set;}
        public string biometry_os_iol {get;set;}
        public string biometry_os_constant {get;set;}
        public string biometry_os_iol_power {get;set;}
        public string biometry_os_media_tick {get;set;}
        public string biometry_os_poor_tick {get;set;}
        public string biometry_os_fixation_tick {get;set;}
        public string biometry_os_other_tick {get;set;}
        public string biometry_os_other_specify {get;set;}
        /// <summary>
        /// The anterior-segment OCT block is the widest: the value and eleven result members
        /// (shaffer through tia) precede the four ticks and other_specify, for 17 members per side,
        /// or 34 with _os.
        /// </summary>
        public string ant_seg_oct_od {get;set;}
        public string ant_seg_oct_od_shaffer {get;set;}
        public string ant_seg_oct_od_iris1 {get;set;}
        public string ant_seg_oct_od_iris2 {get;set;}
        public string ant_seg_oct_od_acdepth {get;set;}
        public string ant_seg_oct_od_acwidth {get;set;}
        public string ant_seg_oct_od_lens_vault {get;set;}
        public string ant_seg_oct_od_ara {get;set;}
        public string ant_seg_oct_od_aod {get;set;}
        public string ant_seg_oct_od_aod750 {get;set;}
        public string ant_seg_oct_od_tisa {get;set;}
        public string ant_seg_oct_od_tia {get;set;}
        public string ant_seg_oct_od_media_tick {get;set;}
        public string ant_seg_oct_od_poor_tick {get;set;}
        public string ant_seg_oct_od_fixation_tick {get;set;}
        public string ant_seg_oct_od_other_tick {get;set;}
        public string ant_seg_oct_od_other_specify {get;set;}
        public string ant_seg_oct_os {get;set;}
        public string ant_seg_oct_os_shaffer {get;set;}
        public string ant_seg_oct_os_iris1 {get;set;}
        public string ant_seg_oct_os_iris2 {get;set;}
        public string ant_seg_oct_os_acdepth {get;set;}
        public string ant_seg_oct_os_acwidth {get;set;}
        public string ant_seg_oct_os_lens_vault {get;set;}
        public string ant_seg_oct_os_ara {get;set;}
        public string ant_seg_oct_os_aod {get;set;}
        public string ant_seg_oct_os_aod750 {get;set;}
        public string ant_seg_oct_os_tisa {get;set;}
        public string ant_seg_oct_os_tia {get;set;}
        public string ant_seg_oct_os_media_tick {get;set;}
        public string ant_seg_oct_os_poor_tick {get;set;}
        public string ant_seg_oct_os_fixation_tick {get;set;}
        public string ant_seg_oct_os_other_tick {get;set;}
        public string ant_seg_oct_os_other_specify {get;set;}
        /// <summary>
        /// The asoct prefix on these interpretation members differs from the ant_seg_oct prefix of
        /// the block they follow, so code pairing a test with its interpretation by shared prefix
        /// would miss this pair.
        /// </summary>
        public string asoct_interpretation_od {get;set;}
        public string asoct_interpretation_od_specify {get;set;}
        public string asoct_interpretation_os {get;set;}
        public string asoct_interpretation_os_specify {get;set;}
        /// <summary>
        /// A single-side block again, built like ant_seg_invest_od: the value, four ticks and
        /// other_specify.
        /// </summary>
        public string pos_seg_invest_od {get;set;}
        public string pos_seg_invest_od_media_tick {get;set;}
        public string pos_seg_invest_od_poor_tick {get;set;}
        public string pos_seg_invest_od_fixation_tick {get;set;}
        public string pos_seg_invest_od_other_tick {get;set;}
        public string pos_seg_invest_od_other_specify {get;set;}
        /// <summary>
        /// Fundus follows the basic six-member per-side pattern with no extra result members.
        /// </summary>
        public string fundus_od {get;set;}
        public string fundus_od_media_tick {get;set;}
        public string fundus_od_poor_tick {get;set;}
        public string fundus_od_fixation_tick {get;set;}
        public string fundus_od_other_tick {get;set;}
        public string fundus_od_other_specify {get;set;}
        public string fundus_os {get;set;}
        public string fundus_os_media_tick {get;set;}
        public string fundus_os_poor_tick {get;set;}
        public string fundus_os_fixation_tick {get;set;}
        public string fundus_os_other_tick {get;set;}
        public string fundus_os_other_specify {get;set;}
        /// <summary>
        /// This is the value-plus-specify interpretation form, one pair per side.
        /// </summary>
        public string fundus_interpretation_od {get;set;}
        public string fundus_interpretation_od_specify {get;set;}
        public string fundus_interpretation_os {get;set;}
        public string fundus_interpretation_os_specify {get;set;}
        /// <summary>
        /// Disc also uses the basic six-member per-side pattern.
        /// </summary>
        public string disc_od {get;set;}
        public string disc_od_media_tick {get;set;}
        public string disc_od_poor_tick {get;set;}
        public string disc_od_fixation_tick {get;set;}
        public string disc_od_other_tick {get;set;}
        public string disc_od_other_specify {get;set;}
        public string disc_os {get;set;}
        public string disc_os_media_tick {get;set;}
        public string disc_os_poor_tick {get;set;}
        public string disc_os_fixation_tick {get;set;}
        public string disc_os_other_tick {get;set;}
        public string disc_os_other_specify {get;set;}
        public string disc_interpretation_od {get;set;}
        public string disc_interpretation_od_specify {get;set;}
        public string disc_interpretation_os {get;set;}
        public string disc_interpretation_os_specify {get;set;}
        /// <summary>
        /// Posterior OCT adds eight result strings to the six-member base: sig_strength, five rnfl
        /// members (tot, sup, inf, nas, temp), avg_thick and vol, for 14 per side. tot_rnfl is
        /// stored on its own and is not derived from the four sector members.
        /// </summary>
        public string posterior_oct_od {get;set;}
        public string posterior_oct_od_media_tick {get;set;}
        public string posterior_oct_od_poor_tick {get;set;}
        public string posterior_oct_od_fixation_tick {get;set;}
        public string posterior_oct_od_other_tick {get;set;}
        public string posterior_oct_od_other_specify {get;set;}
        public string posterior_oct_od_sig_strength {get;set;}
        public string posterior_oct_od_tot_rnfl {get;set;}
        public string posterior_oct_od_sup_rnfl {get;set;}
        public string posterior_oct_od_inf_rnfl {get;set;}
        public string posterior_oct_od_nas_rnfl {get;set;}
        public string posterior_oct_od_temp_rnfl {get;set;}
        public string posterior_oct_od_avg_thick {get;set;}
        public string posterior_oct_od_vol {get;set;}
        public string posterior_oct_os {get;set;}
        public string posterior_oct_os_media_tick {get;set;}
        public string posterior_oct_os_poor_tick {get;set;}
        public string posterior_oct_os_fixation_tick {get;set;}
        public string posterior_oct_os_other_tick {get;set;}
        public string posterior_oct_os_other_specify {get;set;}
        public string posterior_oct_os_sig_strength {get;set;}
        public string posterior_oct_os_tot_rnfl {get;set;}
        public string posterior_oct_os_sup_rnfl {get;set;}
        public string posterior_oct_os_inf_rnfl {get;set;}
        public string posterior_oct_os_nas_rnfl {get;set;}
        public string posterior_oct_os_temp_rnfl {get;set;}
        public string posterior_oct_os_avg_thick {get;set;}
        public string posterior_oct_os_vol {get;set;}
        /// <summary>
        /// The last interpretation pair per side, in the same value-plus-specify form.
        /// </summary>
        public string posterior_oct_interpretation_od {get;set;}
        public string posterior_oct_interpretation_od_specify {get;set;}
        public string posterior_oct_interpretation_os {get;set;}
        public string posterior_oct_interpretation_os_specify {get;set;}
        /// <summary>
        /// remarks is the only free-text member with no per-side split or test prefix, so it
        /// applies to the whole record.
        /// </summary>
        public string remarks {get;set;}
    }
}
