namespace belmedor.api.Belmedor.Models.NewModels.RadiologyDocs
{
    public class RadiologyTempDelete
    {
        /// <summary>
        /// Parameters of sp_DeleteReportTemplateBySn: the sn of the template to delete.
        /// </summary>
        public class reportTemplateDelete_dt
        {
            public int sn { get; set; }
        }
    }
}
