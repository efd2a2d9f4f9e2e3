namespace belmedor.api.Belmedor.Models.Systems
{
    /// <summary>A row of the CONFIG table as sp_config returns it.</summary>
    public class ConfigValue
    {
        public string item { get; set; }
        public string value { get; set; }
    }
}
