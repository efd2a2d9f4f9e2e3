/*
 * Creates two SQL Server objects over Chief_Complain_details: a view of its distinct titles and a
 * stored procedure that pivots results so each title becomes a column. The GET endpoint runs the
 * view step and then the procedure step. The view is named inside the procedure's dynamic query,
 * so it must exist before the procedure is executed. Both steps send their statement through
 * DapperHelper.ExecuteSqlStatement and only write exceptions to the console, so the endpoint
 * answers Ok even when creation fails, for example because an object already exists.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Text;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure.PivotModify
{
    public class CommonEyeProblemPivotModify
    {

        public void CommonEyeProblemView()
        {
            StringBuilder _sqlQuery = new StringBuilder();
            _sqlQuery.Append(" create view Chief_Complain_details_view ");
            _sqlQuery.Append(" as ");
            _sqlQuery.Append(" select title from Chief_Complain_details ");
            _sqlQuery.Append(" group by title ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_sqlQuery.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void CommonEyeProblemPivot()
        {

            StringBuilder _sqlQuery = new StringBuilder();
            _sqlQuery.Append(" create procedure sp_ChiefComplainPivotSelect ");
            _sqlQuery.Append(" as ");
            _sqlQuery.Append(" begin ");
            _sqlQuery.Append(" begin try ");
            _sqlQuery.Append(" begin transaction ");
            _sqlQuery.Append(" DECLARE ");
            _sqlQuery.Append(" @columns NVARCHAR(MAX) = '', ");
            _sqlQuery.Append(" @sql NVARCHAR(MAX) = ''; ");
            _sqlQuery.Append(" SELECT ");
            // Each pass appends one bracketed title and a comma, so titles Pain and Red Eye build
            // '[Pain],[Red Eye],'. QUOTENAME lets a title with spaces serve as a column name.
            _sqlQuery.Append(" @columns+=QUOTENAME(title) + ',' ");
            _sqlQuery.Append(" FROM ");
            _sqlQuery.Append(" ( ");
            _sqlQuery.Append(" select title from Chief_Complain_details group by title ");
            _sqlQuery.Append(" ) a ");
            // LEN ignores trailing spaces, so empty, blank and NULL titles get no column.
            _sqlQuery.Append(" where len(title)>0 ");
            _sqlQuery.Append(" ORDER BY ");
            _sqlQuery.Append(" title; ");
            // Drops the trailing comma, giving '[Pain],[Red Eye]'. With no qualifying titles LEN
            // is 0, so LEFT gets -1 and raises an error, which the catch block reports.
            _sqlQuery.Append(" SET @columns = LEFT(@columns, LEN(@columns) - 1); ");
            _sqlQuery.Append(" print @columns ");
            _sqlQuery.Append(" SET @sql =' ");
            _sqlQuery.Append(" SELECT * FROM ");
            _sqlQuery.Append(" ( ");
            _sqlQuery.Append(" SELECT ");
            _sqlQuery.Append(" p.mrdno, ");
            _sqlQuery.Append(" p.result, ");
            _sqlQuery.Append(" p.title, ");
            _sqlQuery.Append(" e.clusterNo, ");
            _sqlQuery.Append(" e.telsaviaId, ");
            _sqlQuery.Append(" p.ddate ");
            _sqlQuery.Append(" FROM ");
            _sqlQuery.Append(" Chief_Complain_details p ");
            _sqlQuery.Append(" INNER JOIN Chief_Complain_details_view c ");
            _sqlQuery.Append(" ON c.title = p.title ");
            // The left join keeps detail rows that have no registration; their clusterNo and
            // telsaviaId come back NULL.
            _sqlQuery.Append(" left join eye_registration e ");
            _sqlQuery.Append(" on p.mrdno=e.mrdno ");
            _sqlQuery.Append(" ) t ");
            _sqlQuery.Append(" PIVOT( ");
            // PIVOT groups rows by the columns it does not pivot (mrdno, clusterNo, telsaviaId,
            // ddate), and MAX keeps one result when a title repeats within a group.
            _sqlQuery.Append(" max(result) ");
            // The title list is spliced into the string because the PIVOT IN list must be written
            // out literally.
            _sqlQuery.Append(" FOR title IN ('+ @columns +') ");
            _sqlQuery.Append(" ) AS pivot_table;'; ");
            _sqlQuery.Append(" print @sql ");
            _sqlQuery.Append(" EXECUTE sp_executesql @sql; ");
            _sqlQuery.Append(" commit transaction ");
            _sqlQuery.Append(" end try ");
            _sqlQuery.Append(" begin catch ");
            _sqlQuery.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            _sqlQuery.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            // The error is re-raised at severity 16 so the caller sees it; execution then
            // continues to the rollback.
            _sqlQuery.Append(" raiserror(@err_msg,16,1) ");
            _sqlQuery.Append(" rollback transaction ");
            _sqlQuery.Append(" end catch ");
            _sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_sqlQuery.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }
    }
    public class CommonEyeProblemPivotModifyController:ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/CommonEyeProblemPivot")]
        public IHttpActionResult Get()
        {

            CommonEyeProblemPivotModify _obj = new CommonEyeProblemPivotModify();
            _obj.CommonEyeProblemView();
            _obj.CommonEyeProblemPivot();
            return Ok();
        }
    }
}
