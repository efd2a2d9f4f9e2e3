/*
 * Installs a view of distinct titles and a parameterless pivot procedure for each of four eye
 * details tables; the pivot returns one row per record with one column per title. Each small class
 * binds a table name and a procedure name to the two shared builders. The view must exist before
 * the pivot procedure is executed, because the pivot's query joins the table to its view.
 */
namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure.PivotModify
{
    /// <summary>
    /// The view of a details table's titles and the procedure that pivots its results into one
    /// column per title, as EyeDonationPivotModify and the other eye pivots create them.
    /// </summary>
    public static class EyeDetailsPivot
    {
        public static void CreateView(string table)
        {
            // The view is named table + "_view". Running this a second time fails because the view
            // exists, and Run writes that failure to the console instead of throwing.
            EyeDetailsProcedures.Run(" create view " + table + "_view  as  select title from " + table + "  group by title ");
        }

        public static void CreatePivot(string procedure, string table)
        {
            // The column list is built from the titles present when the procedure runs, keeping
            // those longer than zero in sorted order. Titles A and B give [A],[B], after LEFT
            // drops the trailing comma. A new title therefore becomes a column without changing
            // the procedure. max(result) keeps one result when rows share mrdno, ddate, clusterNo,
            // telsaviaId and title.
            EyeDetailsProcedures.Create(procedure,
                " DECLARE  @columns NVARCHAR(MAX) = '',  @sql NVARCHAR(MAX) = ''; " +
                " SELECT  @columns+=QUOTENAME(title) + ','  FROM  ( " +
                " select title from " + table + " group by title " +
                " ) a  where len(title)>0  ORDER BY  title; " +
                " SET @columns = LEFT(@columns, LEN(@columns) - 1);  print @columns " +
                " SET @sql =' SELECT * FROM ( SELECT  p.mrdno,  p.result,  p.title,  e.clusterNo,  e.telsaviaId,  p.ddate  FROM " +
                " " + table + " p  INNER JOIN " + table + "_view c  ON c.title = p.title " +
                " left join eye_registration e  on p.mrdno=e.mrdno  ) t " +
                " PIVOT(  max(result)  FOR title IN ('+ @columns +')  ) AS pivot_table;'; " +
                " print @sql  EXECUTE sp_executesql @sql; ");
        }
    }

    public class LabExaminationPivotModify
    {
        public void LabExaminationView() => EyeDetailsPivot.CreateView("Lab_Examination_details");
        public void LabExaminationPivot() => EyeDetailsPivot.CreatePivot("sp_LabExaminationPivotSelect", "Lab_Examination_details");
    }

    public class OcularInvestigationDetailPivotModify
    {
        public void OcularInvView() => EyeDetailsPivot.CreateView("ocular_investigation_Detail");
        public void OcularInvPivot() => EyeDetailsPivot.CreatePivot("sp_OcularInvestigationPivotSelect", "ocular_investigation_Detail");
    }

    public class SmokingHistoryPivotModify
    {
        public void SmokingHistoryView() => EyeDetailsPivot.CreateView("smoking_history_details");
        public void SmokingHistoryPivot() => EyeDetailsPivot.CreatePivot("sp_SmokingHistoryPivotSelect", "smoking_history_details");
    }

    public class VisionAndRefractionPivotModify
    {
        public void VisionRefractionDetailsView() => EyeDetailsPivot.CreateView("VisionandRefraction_details");
        public void VisionRefractionPivot() => EyeDetailsPivot.CreatePivot("sp_VisionRefractionPivotSelect", "VisionandRefraction_details");
    }
}
