/*
 * Creates the database objects behind a pivoted survey report on OqlSurvey_details: a view of its
 * distinct titles, then a stored procedure that turns detail rows into one column per title. Each
 * method builds T-SQL in a StringBuilder, passes it without parameters to
 * DapperHelper.ExecuteSqlStatement, and writes any exception message to the console rather than
 * throwing. The GET endpoint calls the view method before the procedure method.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Text;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure.PivotModify
{
    public class QolSurveyPivot
    {
        public void QolSurveyDetailView()
        {
            var sb = new StringBuilder();
            sb.Append(" create view OqlSurvey_details_view ");
            sb.Append(" as ");
            // Group by lists each title once, so joining detail rows to this view keeps them
            // unduplicated.
            sb.Append(" select title from OqlSurvey_details ");
            sb.Append(" group by title ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }

        public void QolSurveyDetailPivot()
        {
            var sb = new StringBuilder();
            sb.Append(" create procedure sp_OqlSurveyDetailsPivotSelect ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            sb.Append(" DECLARE ");
            sb.Append(" @columns NVARCHAR(MAX) = '', ");
            sb.Append(" @sql NVARCHAR(MAX) = ''; ");
            sb.Append(" SELECT ");
            // Builds a comma-ended list of bracketed titles, so titles Q1 and Q2 give [Q1],[Q2],
            // and zero-length titles are filtered out below.
            sb.Append(" @columns+=QUOTENAME(title) + ',' ");
            sb.Append(" FROM ");
            sb.Append(" ( ");
            sb.Append(" select title from OqlSurvey_details group by title ");
            sb.Append(" ) a ");
            sb.Append(" where len(title)>0 ");
            sb.Append(" ORDER BY ");
            sb.Append(" title; ");
            // Cuts the trailing comma. If every title is empty, LEN is 0 and LEFT gets -1, raising
            // an error that the catch block handles.
            sb.Append(" SET @columns = LEFT(@columns, LEN(@columns) - 1); ");
            sb.Append(" print @columns ");
            sb.Append(" SET @sql =' ");
            sb.Append(" SELECT * FROM ");
            sb.Append(" ( ");
            sb.Append(" SELECT ");
            sb.Append(" p.mrdno, ");
            sb.Append(" p.result, ");
            sb.Append(" p.title, ");
            sb.Append(" e.clusterNo, ");
            sb.Append(" e.telsaviaId, ");
            sb.Append(" p.ddate ");
            sb.Append(" FROM ");
            sb.Append(" OqlSurvey_details p ");
            sb.Append(" INNER JOIN OqlSurvey_details_view c ");
            sb.Append(" ON c.title = p.title ");
            // Left join keeps survey rows with no eye_registration match, leaving clusterNo and
            // telsaviaId null.
            sb.Append(" left join eye_registration e ");
            sb.Append(" on p.mrdno=e.mrdno ");
            sb.Append(" ) t ");
            sb.Append(" PIVOT( ");
            sb.Append(" max(result) ");
            // The list is joined into the quoted query, so the pivot yields one column per title;
            // rows with the same mrdno, clusterNo, telsaviaId and ddate merge, and max(result)
            // supplies each title's value.
            sb.Append(" FOR title IN ('+ @columns +') ");
            sb.Append(" ) AS pivot_table;'; ");
            sb.Append(" print @sql ");
            sb.Append(" EXECUTE sp_executesql @sql; ");
            sb.Append(" commit transaction ");
            sb.Append(" end try ");
            sb.Append(" begin catch ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
    }

    public class QolSurveyPivotModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/QolSurveyPivot")]
        public IHttpActionResult Get()
        {
            var modify = new QolSurveyPivot();
            // The view goes first because the procedure's dynamic query joins it. OK comes back
            // even if either statement failed, since both methods catch their exceptions.
            modify.QolSurveyDetailView();
            modify.QolSurveyDetailPivot();

            return Ok();
        }
    }

}
