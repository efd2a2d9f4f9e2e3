/*
 * Data shapes with properties and one field but no methods: dashboard counts and totals, dynamic
 * form definitions, menu-control filters and counts, donation records, publishing toggles, and
 * small id-only delete or lookup requests. Each class stands alone; none inherits from another or
 * refers to another type in this file.
 */
namespace belmedor.api.Belmedor.Models.NewModels
{
    public class DashBoard_dt
    {
        public int New_Patients { get; set; }
        public int Old_Patients { get; set; }
        public int Emergency_Patients { get; set; }
        public int Invoice_Count { get; set; }
        /// <summary>
        /// Money totals are float, unlike the decimal prices in the cart models, so they hold only
        /// about seven significant digits.
        /// </summary>
        public float Total_Amount { get; set; }
        public float Paid_Amount { get; set; }
        public float Due_Amount { get; set; }
        /// <summary>
        /// The bed figures are four independent ints; nothing here makes vacant, occupied and
        /// inactive add up to Total_Beds.
        /// </summary>
        public int Total_Beds { get; set; }
        public int Vacant_Beds { get; set; }
        public int Occupied_Beds { get; set; }
        public int Inactive_Beds { get; set; }
    }

    public class DynamicForm_dt
    {
        public int id { get; set; }
        public string name { get; set; }
        public string label { get; set; }
        public string input_type { get; set; }
        /// <summary>
        /// options is a single string here, while DynamicFormPost_dt carries it as string[];
        /// otherwise the two classes share the same ten members.
        /// </summary>
        public string options { get; set; }
        public bool required { get; set; }
        public string form_type { get; set; }
        public int serial { get; set; }
        public string form_group { get; set; }
        public int width { get; set; }
    }

    public class DeleteDynamicForm_dt
    {
        public int id { get; set; }
    }

    public class InsertDynamicFormGroup_dt
    {
        public string form_type { get; set; }

        public string form_group { get; set; }
    }

    public class DynamicFormPost_dt
    {
        public int id { get; set; }
        public string name { get; set; }
        public string label { get; set; }
        public string input_type { get; set; }
        /// <summary>
        /// As a reference type, this array stays null, not empty, unless a value is set.
        /// </summary>
        public string[] options { get; set; }
        public bool required { get; set; }
        public string form_type { get; set; }
        public int serial { get; set; }
        public string form_group { get; set; }
        public int width { get; set; }
    }

    public class MaxCode_dt
    {
        /// <summary>
        /// newcode is a long, so it can hold values beyond the int range used by the id fields
        /// elsewhere.
        /// </summary>
        public long newcode { get; set; }
    }

    public class ErrorLogInsert_dt
    {
        public int status_code { get; set; }
        public string status_text { get; set; }
        public string url { get; set; }
        public string route_name { get; set; }
        public string message_error { get; set; }
        public string error { get; set; }
        /// <summary>
        /// ddate is a non-nullable DateTime, so an unset value holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        public System.DateTime ddate { get; set; }
    }

    public class Temp_Urselist_CmplistInsert_dt
    {
        public int userid { get; set; }
        public int compcode { get; set; }
    }

    public class Temp_Urselist_CmplistDelete_dt
    {
        public int sn { get; set; }
    }

    public class UserRoles_dt
    {
        public int id { get; set; }
    }

    public class SpecialityWebGet_dt
    {
        public int sp_id { get; set; }
        public string detail { get; set; }
        public bool published { get; set; }
    }

    public class PublishedUpdate_dt
    {
        public int sp_id { get; set; }
        public bool published { get; set; }
    }

    public class PublishedUpdateReferer_dt
    {
        public int refid { get; set; }
        public bool published { get; set; }
    }

    public class PageContentDelete_dt
    {
        public int sn { get; set; }
    }

    public class PhotoDelete_dt
    {
        public int id { get; set; }
    }

    public class SettingsPublished_dt
    {
        public int id { get; set; }
        public bool published { get; set; }
    }

    public class InsertDonationInfo_dt
    {
        public System.DateTime donation_date { get; set; }
        public string donor_name { get; set; }
        /// <summary>
        /// The amount is a whole int. The insert shape uses names prefixed with donation_, while
        /// SelectDonationInfo_dt uses short names and adds an id.
        /// </summary>
        public int donation_amount { get; set; }
        public string donation_remarks { get; set; }
    }

    public class SelectDonationInfo_dt
    {
        public int id { get; set; }
        public System.DateTime date { get; set; }
        public string name { get; set; }
        public int amount { get; set; }
        public string remarks { get; set; }
    }

    public class MenuControlByUserId_dt
    {
        public int userid { get; set; }
        /// <summary>
        /// Unlike the other MenuControl request shapes, which carry one user id, this one carries
        /// two.
        /// </summary>
        public int old_userid { get; set; }
    }

    public class MenuControlFormGroup_dt
    {
        public string form_group { get; set; }
        public int userid { get; set; }
    }

    public class MenuControlModule_dt
    {
        public string module { get; set; }
        public int userid { get; set; }
    }

    public class MenuControlBySubModule_dt
    {
        public string submodule { get; set; }
        public int userid { get; set; }
    }

    public class MenuControlByForm_dt
    {
        public int form_id { get; set; }
        public int userid { get; set; }
    }

    public class MenuControlCnt_dt
    {
        public int form_id { get; set; }
        public string name { get; set; }
        public string module { get; set; }
        public string submodule { get; set; }
        public string form_group { get; set; }
        /// <summary>
        /// hidden is a public field initialized to false, not an auto-property, and it is the only
        /// such member in these models.
        /// </summary>
        public bool hidden = false;
        public string url { get; set; }
        /// <summary>
        /// Each grouping level (module, submodule, form_group) has its own _cnt and _user int, and
        /// cnt stands apart from them.
        /// </summary>
        public int module_cnt { get; set; }
        public int module_user { get; set; }
        public int submodule_cnt { get; set; }
        public int submodule_user { get; set; }
        public int form_group_cnt { get; set; }
        public int form_group_user { get; set; }
        public int cnt { get; set; }
        public bool active { get; set; }
    }

}
