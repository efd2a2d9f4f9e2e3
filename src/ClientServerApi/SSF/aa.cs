namespace ClientServerApi.SSF
{
    /// <summary>An answer that carries one value under the key "data".</summary>
    public class aa<T>
    {
        public T data { get; set; }

        public aa(T data)
        {
            this.data = data;
        }
    }

    /// <summary>The same answer as aa, under the name the eligibility check uses.</summary>
    public class ab<T> : aa<T>
    {
        public ab(T data) : base(data)
        {
        }
    }
}
