/*
 * Declares plain data classes for consultant classes, referers, departments and specialities, each
 * only a set of public get/set properties with no logic.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue.RefererPaySetup
{
    #region
    /// <summary>
    /// Same fields as ConsultantClass_dt plus stid2.
    /// </summary>
    public class ConsultantClassNameGet_dt
    {
        public int stid { get; set; }
        public string servtype { get; set; }
        public string status { get; set; }
        public int stid2 { get; set; }
    }
    #endregion
    #region
    public class ConsultantClass_dt
    {
        public int stid { get; set; }
        public string servtype { get; set; }
        public string status { get; set; }
    }
    #endregion
    #region
    public class RefererGet_dt
    {
        public int refid { get; set; }
        public string referer { get; set; }
    }
    #endregion

    #region
    public class DepartmentGet_dt
    {
        public string groupname { get; set; }
        public int grpid { get; set; }
    }
    #endregion

    #region
    /// <summary>
    /// Pairs one refid with one grpid and nothing else.
    /// </summary>
    public class TypeUpdate_dt
    {
        public int refid { get; set; }
        public int grpid { get; set; }
    }
    #endregion

    #region
    /// <summary>
    /// Same fields as RefererGet_dt plus a type string.
    /// </summary>
    public class DepartmentRefGet_dt
    {
        public int refid { get; set; }
        public string referer { get; set; }
        public string type { get; set; }
    }
    #endregion
    #region
    public class Speciality_dt
    {
        public int sp_id { get; set; }
        public string detail { get; set; }
        /// <summary>
        /// default_dr is an int, so an unset value reads as 0.
        /// </summary>
        public int default_dr { get; set; }
    }
    #endregion

    #region
    /// <summary>
    /// Same fields as Speciality_dt plus a referer string.
    /// </summary>
    public class SpecialitySelect_dt
    {

        public int sp_id { get; set; }
        public string detail { get; set; }
        public int default_dr { get; set; }
        public string referer { get; set; }
    }
    #endregion
}
