using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure;

namespace belmedor.api.Belmedor.Models.TELSAVIAModel
{
    /// <summary>
    /// The procedures of vision and refraction: the visit rows of VisionandRefraction (the shapes
    /// VisionandRefractionInsert_dt ... VisionandRefractionDelete_dt of Models.EyeDocs) and their
    /// title/result rows, staged per user like the other eye clinic details.
    /// </summary>
    public class VisionRefractionModify
    {
        private const string Details = "VisionandRefraction_details";
        private const string TempDetails = "TempVisionandRefraction_details";

        public void VisionRefrationInsert()
        {
            EyeDetailsProcedures.Create("sp_VisionandRefractionInsert @mrdno varchar(15), @ddate datetime, @userid int, @biltime datetime, @hospid int",
                " insert into VisionandRefraction (mrdno, ddate, userid, biltime, hospid) values (@mrdno, @ddate, @userid, @biltime, @hospid) ");
        }

        /// <summary>
        /// sn picks the one visit row to change; mrdno may repeat across rows.
        /// </summary>
        public void VisionRefractionUpdate()
        {
            EyeDetailsProcedures.Create("sp_VisionandRefractionUpdate @sn int, @mrdno varchar(15), @ddate datetime, @userid int, @biltime datetime, @hospid int",
                " update VisionandRefraction set mrdno=@mrdno, ddate=@ddate, userid=@userid, biltime=@biltime, hospid=@hospid where sn=@sn ");
        }

        /// <summary>
        /// An mrdno of '0', the default, lists every visit row.
        /// </summary>
        public void VisionRefractionSelect()
        {
            EyeDetailsProcedures.Create("sp_VisionandRefractionSelect(@mrdno varchar(15) ='0' )",
                " select sn, mrdno, ddate, userid, biltime, hospid from VisionandRefraction where mrdno= case when @mrdno='0' then mrdno else @mrdno end ");
        }

        /// <summary>
        /// Keyed by mrdno alone, so it removes every visit row of the record number.
        /// </summary>
        public void VisionRefractionDelete()
        {
            EyeDetailsProcedures.Delete("sp_VisionandRefractionDelete", "VisionandRefraction");
        }

        public void VisionRefractionDetailInsert() => EyeDetailsProcedures.Insert("sp_VisionandRefraction_detailsInsert", Details);

        public void VisionRefractionDetailUpdate()
        {
            EyeDetailsProcedures.Create("sp_VisionandRefraction_detailsUpdate @sn int, @result varchar(200), @tick_mark bit",
                " update " + Details + " set result=@result, tick_mark=@tick_mark where sn=@sn ");
        }

        public void VisionRefractionDetailSelect() => EyeDetailsProcedures.Select("sp_VisionandRefraction_detailsSelect", Details);
        public void VisionRefractionDetailDelete() => EyeDetailsProcedures.Delete("sp_VisionandRefraction_detailsDelete", Details);
        public void TempVisionRefractionDetailInsert() => EyeDetailsProcedures.TempInsert("sp_TempVisionandRefraction_detailsInsert", TempDetails);
        public void TempVisionRefractionDetailBulkInsert() => EyeDetailsProcedures.TempBulkInsert("sp_TempVisionandRefraction_detailsBulkInsert", TempDetails, Details);
        public void TempVisionRefractionDetailDelete() => EyeDetailsProcedures.TempDelete("sp_TempVisionandRefraction_detailsDelete", TempDetails);
    }
}
