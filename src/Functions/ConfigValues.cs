using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Systems;
using System.Linq;

namespace belmedor.api.Belmedor.Functions
{
    /// <summary>
    /// A configuration item of the database, read through sp_config as ConfigValueController does.
    /// </summary>
    public static class ConfigValues
    {
        public static string ConfigValue(string item)
        {
            ConfigValue configvalue = DapperHelper.QueryStoredProcedure<ConfigValue>("sp_config", new { item = item }).FirstOrDefault();
            return configvalue?.value;
        }
    }
}
