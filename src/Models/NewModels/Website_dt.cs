namespace belmedor.api.Belmedor.Models.NewModels
{
    /// <summary>A setting of the website (settings; sp_SettingsInsert, sp_SettingsUpdate, sp_SettingsGetByName).</summary>
    public class Settings_dt
    {
        public int id { get; set; }
        public string name { get; set; }
        public string display_name { get; set; }
        public string value { get; set; }
        public bool published { get; set; }
        public int serial { get; set; }
        public string SettingGroup { get; set; }
    }

    /// <summary>A published doctor with the speciality's detail (sp_GetWebReferer, sp_SelectRefererBySpid).</summary>
    public class RefererWebGet_dt
    {
        public int refid { get; set; }
        public string referer { get; set; }
        public int sp_id { get; set; }
        public bool published { get; set; }
        public string detail { get; set; }
    }

    /// <summary>A menu form of a module that the user may open (sp_MenuControlByModuleSelect).</summary>
    public class MenuControlByModule_dt
    {
        public int form_id { get; set; }
        public string name { get; set; }
        public string module { get; set; }
        public string submodule { get; set; }
        public string form_group { get; set; }
        public string url { get; set; }
        public bool active { get; set; }
        public int serial { get; set; }
    }
}
