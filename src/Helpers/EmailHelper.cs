namespace belmedor.api.Belmedor.Helpers
{
    /// <summary>
    /// Made by the password reset before it sends its mail; the mail itself goes through
    /// Functions.EmailSendFunction.
    /// </summary>
    public class EmailHelper
    {
    }
}
