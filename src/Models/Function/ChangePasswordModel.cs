namespace belmedor.api.Belmedor.Models.Function
{
    /// <summary>
    /// A new password, for the user UserId or for the user holding ResetPasswordCode.
    /// </summary>
    public class ChangePasswordModel
    {
        public int UserId { get; set; }
        public string Password { get; set; }
        public string ResetPasswordCode { get; set; }
    }
}
