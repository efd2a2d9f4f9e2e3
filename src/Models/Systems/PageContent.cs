namespace belmedor.api.Belmedor.Models.Systems
{
    /// <summary>A page of the website as page_content holds it.</summary>
    public class PageContent
    {
        public int sn { get; set; }
        public string title { get; set; }
        public string content { get; set; }
    }
}
