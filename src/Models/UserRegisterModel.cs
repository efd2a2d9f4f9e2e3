namespace belmedor.api.Belmedor.Models
{
    /// <summary>A user who registers online (UserRegisterController).</summary>
    public class UserRegisterModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string MobileNumber { get; set; }
        public string EmailAddress { get; set; }
        public string Address { get; set; }
        public int refid { get; set; }
    }

    /// <summary>A staff member's login on a working date, as sp_StaffLoginByDate returns it.</summary>
    public class StaffAttn
    {
        public int userid { get; set; }
        public string username { get; set; }
        public System.DateTime logintime { get; set; }
    }
}
