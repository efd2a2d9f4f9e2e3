namespace belmedor.api.Belmedor.Models
{
    /// <summary>An answer of the install endpoints: whether it succeeded, and its message.</summary>
    public class Message<T1, T2>
    {
        public Message(T1 success, T2 message)
        {
            this.success = success;
            this.message = message;
        }

        public T1 success { get; set; }
        public T2 message { get; set; }
    }
}
