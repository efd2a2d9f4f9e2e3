using belmedor.api.Belmedor.Helpers;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    /// <summary>
    /// The procedures of an eye clinic details table as SmokingHistoryModify and OcularInvModify
    /// create them for theirs: rows keyed by mrdno and hospid, per-user staging rows and the bulk
    /// move between them. Each text is run once; a failure (such as an existing procedure) goes to
    /// the console and is not rethrown.
    /// </summary>
    public static class EyeDetailsProcedures
    {
        /// <summary>
        /// Creates "create procedure {head} as" with the body in one transaction, re-raising an
        /// error at severity 16 with the original message.
        /// </summary>
        public static void Create(string head, string body)
        {
            StringBuilder stm = new StringBuilder();
            stm.Append(" create procedure " + head + " ");
            stm.Append(" as ");
            stm.Append(" begin ");
            stm.Append(" begin try ");
            stm.Append(" begin transaction ");
            stm.Append(body);
            stm.Append(" commit transaction ");
            stm.Append(" end try ");
            stm.Append(" begin catch ");
            stm.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            stm.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            stm.Append(" raiserror(@err_msg,16,1) ");
            stm.Append(" rollback transaction ");
            stm.Append(" end catch ");
            stm.Append(" end ");
            Run(stm.ToString());
        }

        public static void Run(string sql)
        {
            try
            {
                DapperHelper.ExecuteSqlStatement(sql, null, null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        public static void Insert(string procedure, string table)
        {
            Create(procedure + "( @mrdno varchar(15) , @title varchar(200), @result varchar(200), @tick_mark bit, @ddate datetime, @hospid int )",
                " insert into " + table + "( mrdno , title , result, tick_mark, ddate, hospid ) " +
                " values( @mrdno , @title , @result, @tick_mark, @ddate, @hospid ) ");
        }

        /// <summary>
        /// An mrdno of '0', the default, lists every row; any other value that patient's rows.
        /// </summary>
        public static void Select(string procedure, string table)
        {
            string select = " select a.sn, a.mrdno, a.title, a.result, a.tick_mark, a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex, " +
                " Case when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() " +
                " then DateDiff(YY,b.dob,GETDATE()) - 1 else DateDiff(YY,b.DOB,getdate()) end as age " +
                " from " + table + " a left join MEMBER b on a.hospid= b.HOSPID ";
            Create(procedure + "(@mrdno varchar(15) ='0' )",
                " if (@mrdno = '0') " + select + " else " + select + " where a.mrdno=@mrdno ");
        }

        public static void Delete(string procedure, string table)
        {
            Create(procedure + "(@mrdno varchar(15))", " delete from " + table + " where mrdno=@mrdno ");
        }

        public static void TempInsert(string procedure, string tempTable)
        {
            Create(procedure + " @title varchar(200), @result varchar(200) , @tick_mark bit , @userid int",
                " insert into " + tempTable + " (title, result, tick_mark, userid) values (@title, Upper(@result), @tick_mark, @userid) ");
        }

        /// <summary>
        /// Moves the user's staged rows to the visit (ddate, hospid, mrdno) and clears them.
        /// </summary>
        public static void TempBulkInsert(string procedure, string tempTable, string table)
        {
            Create(procedure + " @ddate datetime, @hospid int, @mrdno varchar(15), @userid int",
                " insert into " + table + " ( title, result, tick_mark, ddate, hospid, mrdno ) " +
                " select title, result, tick_mark, @ddate, @hospid, @mrdno " +
                " from " + tempTable + " where userid=@userid " +
                " delete from " + tempTable + " where userid=@userid ");
        }

        public static void TempDelete(string procedure, string tempTable)
        {
            Create(procedure + " @userid int", " delete from " + tempTable + " where userid=@userid ");
        }
    }

    /// <summary>
    /// The procedures of the quality-of-life survey rows (OqlSurvey_details, the table that
    /// QolSurveyPivot reads).
    /// </summary>
    public class QolSurveyModify
    {
        public void QolSurveyDetailInsert() => EyeDetailsProcedures.Insert("sp_OqlSurvey_detailsInsert", "OqlSurvey_details");
        public void QolSurveyDetailSelect() => EyeDetailsProcedures.Select("sp_OqlSurvey_detailsSelect", "OqlSurvey_details");
        public void QolSurveyDetailDelete() => EyeDetailsProcedures.Delete("sp_OqlSurvey_detailsDelete", "OqlSurvey_details");
        public void TempQolSurveyDetailInsert() => EyeDetailsProcedures.TempInsert("sp_TempOqlSurvey_detailsInsert", "TempOqlSurvey_details");
        public void TempQolSurveyDetailBulkInsert() => EyeDetailsProcedures.TempBulkInsert("sp_TempOqlSurvey_detailsBulkInsert", "TempOqlSurvey_details", "OqlSurvey_details");
        public void TempQolSurveyDetailDelete() => EyeDetailsProcedures.TempDelete("sp_TempOqlSurvey_detailsDelete", "TempOqlSurvey_details");
    }
}
