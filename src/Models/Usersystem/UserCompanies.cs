namespace belmedor.api.Belmedor.Models.Usersystem
{
    /// <summary>A company (cmplist) as sp_companylistSelect returns it.</summary>
    public class CompanyList
    {
        public int compcode { get; set; }
        public string compname { get; set; }
        public string address { get; set; }
    }

    /// <summary>A company granted to a user (sp_user2cmplistInsert, sp_user2cmplistSelect).</summary>
    public class UserCmplist
    {
        public int userid { get; set; }
        public int compcode { get; set; }
    }

    /// <summary>The user whose granted companies, generics or drug groups are all cleared.</summary>
    public class SelectClearAll
    {
        public int user_id { get; set; }
    }

    /// <summary>A department of a user as sp_userDepartByUserid returns it.</summary>
    public class UserDepart
    {
        public int user_id { get; set; }
        public int dptid { get; set; }
    }

    /// <summary>A drug group granted to a user (sp_userdruggroupInsert).</summary>
    public class UserDrugGroup
    {
        public int user_id { get; set; }
        public int grpid { get; set; }
    }

    /// <summary>A drug group of a user as sp_userdruggroupselect returns it.</summary>
    public class UserDrugGroupList
    {
        public int user_id { get; set; }
        public int grpid { get; set; }
        public string groupname { get; set; }
    }

    /// <summary>A generic granted to a user (sp_usergenericInsert).</summary>
    public class UserGeneric
    {
        public int user_id { get; set; }
        public int genid { get; set; }
    }

    /// <summary>A generic of a user as sp_usergenericselect returns it.</summary>
    public class UserGenericList
    {
        public int user_id { get; set; }
        public int genid { get; set; }
        public string genericname { get; set; }
    }

    /// <summary>The user whose last update time sp_userlistUpdateDateTime records, and its rows.</summary>
    public class UserUpdateDatetime_dto
    {
        public int user_id { get; set; }
        public System.DateTime update_datetime { get; set; }
    }
}
