namespace belmedor.api.Belmedor.Models.Function
{
    /// <summary>A mail to send: its address, the sender's display name, subject and body.</summary>
    public class SendEmail
    {
        public string to { get; set; }
        public string displayname { get; set; }
        public string subject { get; set; }
        public string body { get; set; }
    }
}
