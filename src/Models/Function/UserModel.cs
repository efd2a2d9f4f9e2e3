using System;

namespace belmedor.api.Belmedor.Models.Function
{
    /// <summary>
    /// A USERLIST row as the accounts answer it; the password hash and the reset code stay out.
    /// </summary>
    public class UserModel
    {
        public int UserId { get; set; }
        public string Username { get; set; }
        public string Status { get; set; }
        public string LoginId { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public int RefId { get; set; }
        /// <summary>When the reset code was made; it serves for one hour.</summary>
        public DateTime ResetPasswordCreation { get; set; }
    }
}
