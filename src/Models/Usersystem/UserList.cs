/*
 * Holds one user's record: a numeric id, login name, first and last name, mobile, email, age, sex,
 * blood group, medical condition and id card number, with no logic of its own; age reads 0 when
 * not set.
 */
namespace belmedor.api.Belmedor.Models.Usersystem
{
    /// <summary>A user as USERLIST holds it (sp_userlistselect, sp_userlistbyid, sp_UserlistbyRoleId).</summary>
    public class UserList
    {
        public int UserId { get; set; }
        public string username { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public int age { get; set; }
        public string sex { get; set; }
        public string bloodgroup { get; set; }
        public string medical_condition { get; set; }
        public string idcardno { get; set; }
    }
}
