namespace belmedor.api.Belmedor.Models.Function
{
    /// <summary>The e-mail address of the user who asks for a password reset code.</summary>
    public class GenerateResetPasswordCodeModel
    {
        public string Email { get; set; }
    }
}
