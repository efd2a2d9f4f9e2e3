/*
 * Declares plain data classes for organisation and group discount setup and for member sales
 * templates and their detail lines. None of them has any behaviour; each has only public get/set
 * properties. The insert, update, select and delete shapes overlap, each carrying a different
 * subset of the same names such as sn, grpid and orgid.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue.OrganizationMemberMaster
{
    #region
    public class OrgDiscountGet_dt
    {
        public int orgid { get; set; }
        public int grpid { get; set; }
        /// <summary>
        /// parent and child are float, so they keep only about seven significant digits.
        /// </summary>
        public float parent { get; set; }
        public float child { get; set; }
        public string groupname { get; set; }
        public string orgname { get; set; }
    }
    #endregion

    #region
    public class MemberDiscountMasterSetupInsert_dt
    {
        public int grpid { get; set; }
        public int orgid { get; set; }
        public float parent { get; set; }
        public float child { get; set; }
    }
    #endregion

    #region
    /// <summary>
    /// Carries just the grpid and orgid pair, without the parent and child values of the insert
    /// shape.
    /// </summary>
    public class MemberDiscountMasterSetupDelete_dt
    {
        public int grpid { get; set; }
        public int orgid { get; set; }
    }
    #endregion

    #region
    public class MemberSalesTemplateInsert_dt
    {
        public int hospid { get; set; }
        public string template_name { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset prev_date or startdate is DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime prev_date { get; set; }
        public DateTime startdate { get; set; }
        public int reminder_day { get; set; }
        public int userid { get; set; }

    }
    #endregion

    #region
    /// <summary>
    /// Unlike the insert shape it has sn, but it has no hospid or prev_date.
    /// </summary>
    public class MemberSalesTemplateUpdate_dt
    {
        public int sn { get; set; }
        public string template_name { get; set; }
        public DateTime startdate { get; set; }
        public int reminder_day { get; set; }
        public int userid { get; set; }

    }
    #endregion

    #region
    public class MemberSalesTemplateDetailSelect_dt
    {
        public int id { get; set; }
        public int sn { get; set; }
        public int md_code { get; set; }
        public int qty { get; set; }
        public string prodname { get; set; }

    }
    #endregion


    #region
    /// <summary>
    /// Extends the insert fields with sn, pname and daycount.
    /// </summary>
    public class MemberSalesTemplateByHospid_dt
    {
        public string pname { get; set; }
        public int sn { get; set; }
        public int hospid { get; set; }
        public string template_name { get; set; }
        public DateTime prev_date { get; set; }
        public DateTime startdate { get; set; }
        public int reminder_day { get; set; }
        public int userid { get; set; }
        public int daycount { get; set; }
    }
    #endregion
    #region
    public class MemberSalesTemplateDetailInsert_dt
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public int qty { get; set; }
    }
    #endregion
    #region
    public class MemberSalesTemplateDetailDetail_dt
    {
        public int id { get; set; }
    }
    #endregion
}
