using belmedor.api.Belmedor.Models.opd;

namespace belmedor.api.Belmedor.Models.Lab
{
    /// <summary>
    /// One row from sp_ReportTemplateSelect: the ReportTemplate row.
    /// </summary>
    public class LabReportTemplate_dt : ReportTemplate
    {
    }
    /// <summary>
    /// Parameters of sp_ReportTemplateInsertUpdate.
    /// </summary>
    public class LabReportTemplateInsert_dt : ReportTemplate
    {
    }
}
