namespace belmedor.api.Belmedor.Models.Lab
{
    /// <summary>
    /// One row from sp_ReportTemplateSelect; a template is known by its sn.
    /// </summary>
    public class LabReportTemplate_dt
    {
        public int sn { get; set; }
    }
    /// <summary>
    /// Parameters of sp_ReportTemplateInsertUpdate.
    /// </summary>
    public class LabReportTemplateInsert_dt
    {
        public int sn { get; set; }
    }
}
