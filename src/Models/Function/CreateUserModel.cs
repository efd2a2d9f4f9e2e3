using System.Collections.Generic;

namespace belmedor.api.Belmedor.Models.Function
{
    /// <summary>A user to create or update, with the ids of the roles the user holds.</summary>
    public class CreateUserModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string MobileNumber { get; set; }
        public string EmailAddress { get; set; }
        public int refid { get; set; }
        public List<int> UserRoles { get; set; }
    }
}
