namespace ClientServerApi.SSF
{
    /// <summary>An answer that carries one value under the key "data".</summary>
    public class DataAnswer<T>
    {
        public T data { get; set; }

        public DataAnswer(T data)
        {
            this.data = data;
        }
    }
}
