/*
 * Declares plain data classes for service setup: totals, service panels, discount plans, result
 * parameters, ward times and service types. They hold values only. The add, update and delete
 * shapes reuse field names such as sn, grpid and discount_id in different subsets.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue.ServiceMasterSetup
{



    #region

    public class TotalGet_dt
    {
        /// <summary>
        /// rateb is a double, unlike the float discount values elsewhere in this namespace.
        /// </summary>
        public double rateb { get; set; }
    }

    #endregion

    #region

    public class ServicePanelPost_dt
    {
        public int panelid { get; set; }
        public int servid { get; set; }
    }

    #endregion

    #region

    public class ServicePanelDelete_dt
    {
        public int plid { get; set; }
    }

    #endregion


    #region
    public class DiscountNameDetailSelect_dt
    {
        public int discount_id { get; set; }
        public int grpid { get; set; }
        public float disc { get; set; }
        public string groupname { get; set; }
    }

    #endregion

    #region
    public class DiscountPlanAdd_dt
    {

        public int discount_id { get; set; }
        public int grpid { get; set; }
        public float disc { get; set; }

    }
    #endregion

    #region
    /// <summary>
    /// mode is a free string carried next to the plan fields; nothing in these classes checks its
    /// value.
    /// </summary>
    public class DiscountPlanUpdate_dt
    {
        public string mode { get; set; }
        public int discount_id { get; set; }
        public float disc { get; set; }
        public int grpid { get; set; }

    }
    #endregion


    #region
    public class DiscountPlanDelete_dt
    {
        public int discount_id { get; set; }
        public int grpid { get; set; }

    }
    #endregion

    #region
    public class ServiceParametersResultCheck_dt
    {
        public int sn { get; set; }
        public string detail { get; set; }
        /// <summary>
        /// range is an int, so it holds whole numbers only.
        /// </summary>
        public int range { get; set; }

    }
    #endregion

    #region
    public class ServiceWardtimeGet_dt
    {
        public int sn { get; set; }
        public int wardno { get; set; }
        public int stdtime { get; set; }
        public int servid { get; set; }
        public string particular { get; set; }

    }
    #endregion


    #region
    /// <summary>
    /// Has the same fields as ServiceWardtimeGet_dt except particular.
    /// </summary>
    public class ServiceWardtimeAdd_dt
    {
        public int sn { get; set; }
        public int servid { get; set; }
        public int wardno { get; set; }
        public int stdtime { get; set; }


    }
    #endregion
    #region
    /// <summary>
    /// Holds only sn, without the ward or time fields.
    /// </summary>
    public class ServiceWardtimeDelete_dt
    {
        public int sn { get; set; }


    }
    #endregion





    #region
    public class ServiceTypeSelect_dt
    {
        public int sn { get; set; }
        public string service_type_code { get; set; }
        public string service_type { get; set; }

    }
    #endregion

    #region
    /// <summary>
    /// Adds a mode string to the ServiceTypeSelect_dt fields; its value is not checked here.
    /// </summary>
    public class ServiceTypeInsertUpdate_dt
    {
        public string mode { get; set; }
        public int sn { get; set; }
        public string service_type_code { get; set; }
        public string service_type { get; set; }

    }
    #endregion








}
