/*
 * Builds T-SQL scripts and runs them to create six stored procedures for ocular examination
 * records. Three procedures write, read and delete rows of Ocular_Examination_details by mrdno.
 * The other three keep a staging area in TempOcular_Examination_details, keyed by userid. Rows
 * staged for one user are later copied into the main table under a single patient and date, or
 * discarded. Each public method builds one CREATE PROCEDURE text in a StringBuilder and passes it
 * to DapperHelper.ExecuteSqlStatement. The methods share no state, and each can run without the
 * others.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    #region OcularExamination
    public class OcularExamModify
    {
        /// <summary>
        /// Creates sp_Ocular_Examination_detailsInsert, which adds one row filled straight from its
        /// six parameters. The result is stored exactly as passed; the staging path uppercases it
        /// instead.
        /// </summary>
        public void OcularExamDetailInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            // The script opens with create procedure because SQL Server requires that statement to
            // come first in its batch. Every fragment starts and ends with a space, so adjacent
            // pieces never run together when they are concatenated.
            strQuery.Append(" create procedure sp_Ocular_Examination_detailsInsert( ");
            strQuery.Append(" @mrdno varchar(15) , ");
            strQuery.Append(" @title varchar(200), ");
            strQuery.Append(" @result varchar(200), ");
            strQuery.Append(" @tick_mark bit, ");
            strQuery.Append(" @ddate datetime, ");
            strQuery.Append(" @hospid int ");
            strQuery.Append(" ) ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            // The single insert runs inside an explicit transaction, which gives the catch block
            // below something to roll back if the insert fails.
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into Ocular_Examination_details( ");
            strQuery.Append(" mrdno , ");
            strQuery.Append(" title , ");
            strQuery.Append(" result, ");
            strQuery.Append(" tick_mark, ");
            strQuery.Append(" ddate, ");
            strQuery.Append(" hospid ");
            strQuery.Append(" ) ");
            strQuery.Append(" values( ");
            strQuery.Append("  ");
            strQuery.Append(" @mrdno , ");
            strQuery.Append(" @title , ");
            strQuery.Append(" @result, ");
            strQuery.Append(" @tick_mark, ");
            strQuery.Append(" @ddate, ");
            strQuery.Append(" @hospid ");
            strQuery.Append(" ) ");
            strQuery.Append(" commit transaction ");
            strQuery.Append(" end try ");
            strQuery.Append(" begin catch ");
            strQuery.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strQuery.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            // Only the captured message is raised again, at severity 16, which reaches the client
            // as an error. Inside a catch block, raiserror at this severity does not end
            // execution, so the rollback on the next line still runs.
            strQuery.Append(" raiserror(@err_msg,16,1) ");
            strQuery.Append(" rollback transaction ");
            strQuery.Append(" end catch ");
            strQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strQuery.ToString(), null, null);
            }
            catch (Exception ex)
            {
                // Any exception from running the script is written to the console and swallowed.
                // The method therefore returns normally whether or not the procedure was created,
                // and the caller gets no sign of failure.
                Console.Write("Error info:" + ex.Message);

            }
        }
        public void OcularExamDetailSelect()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure Ocular_Examination_detailsSelect(@mrdno varchar(15) ='0' ) ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            // The two branches run identical selects, except that the else branch adds a where
            // clause on mrdno at its end.
            strQuery.Append(" if (@mrdno = '0') ");
            strQuery.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark, a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex, ");
            strQuery.Append(" Case ");
            // Age is computed in whole years. DATEDIFF(YY) counts calendar-year boundaries, so it
            // counts one too many before the birthday in the current year. Adding that count to
            // DOB and comparing the result with today catches this. Example: 24 boundaries have
            // been crossed and the birthday is in a later month. DOB plus 24 years then lies after
            // today, so the age is 23; once the birthday has passed, it is 24.
            strQuery.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            strQuery.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            strQuery.Append(" else ");
            strQuery.Append(" DateDiff(YY,b.DOB,getdate()) ");
            strQuery.Append(" end ");
            strQuery.Append(" as age ");
            strQuery.Append(" from Ocular_Examination_details a ");
            // The left join keeps examination rows whose hospid has no MEMBER match. For those
            // rows the patient columns and age come back null.
            strQuery.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            // VisionandRefraction is reduced to one row per mrdno, so a patient with several such
            // rows still gets each examination row once.
            strQuery.Append(" left join (select distinct mrdno from VisionandRefraction) c on a.mrdno=c.mrdno ");
            strQuery.Append(" else ");
            strQuery.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark, a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex, ");
            strQuery.Append(" Case ");
            strQuery.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            strQuery.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            strQuery.Append(" else ");
            strQuery.Append(" DateDiff(YY,b.DOB,getdate()) ");
            strQuery.Append(" end ");
            strQuery.Append(" as age ");
            strQuery.Append(" from Ocular_Examination_details a ");
            strQuery.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            strQuery.Append(" left join (select distinct mrdno from VisionandRefraction) c on a.mrdno=c.mrdno ");
            // Only this branch filters the rows. A patient whose mrdno really is '0' would fall
            // into the all-rows branch instead.
            strQuery.Append(" where a.mrdno=@mrdno ");
            strQuery.Append(" commit transaction ");
            strQuery.Append(" end try ");
            strQuery.Append(" begin catch ");
            strQuery.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strQuery.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            strQuery.Append(" raiserror(@err_msg,16,1) ");
            strQuery.Append(" rollback transaction ");
            strQuery.Append(" end catch ");
            strQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strQuery.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
        public void OcularExamDetailDelete()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure Ocular_Examination_detailsDelete(@mrdno varchar(15)) ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" delete from Ocular_Examination_details ");
            strQuery.Append(" where mrdno=@mrdno ");
            strQuery.Append(" commit transaction ");
            strQuery.Append(" end try ");
            strQuery.Append(" begin catch ");
            strQuery.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strQuery.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            strQuery.Append(" raiserror(@err_msg,16,1) ");
            strQuery.Append(" rollback transaction ");
            strQuery.Append(" end catch ");
            strQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strQuery.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
        public void TempOcularExamDetailInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempOcular_Examination_detailsInsert ");
            strQuery.Append(" @title varchar(200), ");
            strQuery.Append(" @result varchar(200) , ");
            strQuery.Append(" @tick_mark bit , ");
            strQuery.Append(" @userid int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into TempOcular_Examination_details ");
            // Upper is applied only to result. Title and tick_mark are stored as passed, and the
            // bulk insert later copies the uppercased result unchanged.
            strQuery.Append(" (title, result, tick_mark, userid) values (@title, Upper(@result), @tick_mark, @userid) ");
            strQuery.Append(" commit transaction ");
            strQuery.Append(" end try ");
            strQuery.Append(" begin catch ");
            strQuery.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strQuery.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            strQuery.Append(" raiserror(@err_msg,16,1) ");
            strQuery.Append(" rollback transaction ");
            strQuery.Append(" end catch ");
            strQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strQuery.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
        public void TempOcularExamDetailBulkInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempOcular_Examination_detailsBulkInsert ");
            strQuery.Append(" @ddate datetime, ");
            strQuery.Append(" @hospid int, ");
            strQuery.Append(" @mrdno varchar(15), ");
            strQuery.Append(" @userid int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into Ocular_Examination_details ");
            strQuery.Append(" ( ");
            strQuery.Append(" title, result, tick_mark, ddate, hospid, mrdno ");
            strQuery.Append(" ) ");
            strQuery.Append(" select title, result, tick_mark, @ddate, @hospid, @mrdno ");
            strQuery.Append(" from TempOcular_Examination_details where userid=@userid ");
            strQuery.Append("  ");
            // The delete follows the copy inside the same transaction. If the insert fails, the
            // rollback leaves the staged rows in place, so the move can be repeated. With no
            // staged rows for the user, both statements affect nothing and the procedure still
            // succeeds.
            strQuery.Append(" delete from TempOcular_Examination_details where userid=@userid ");
            strQuery.Append(" commit transaction ");
            strQuery.Append(" end try ");
            strQuery.Append(" begin catch ");
            strQuery.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strQuery.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            strQuery.Append(" raiserror(@err_msg,16,1) ");
            strQuery.Append(" rollback transaction ");
            strQuery.Append(" end catch ");
            strQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strQuery.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
        /// <summary>
        /// Creates sp_TempOcular_Examination_details_Delete, which discards one user's staged rows
        /// without copying them anywhere. Rows staged by other userids are left untouched.
        /// </summary>
        public void TempOcularExamDetailDelete()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempOcular_Examination_details_Delete @userid int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" delete from TempOcular_Examination_details where userid=@userid ");
            strQuery.Append(" commit transaction ");
            strQuery.Append(" end try ");
            strQuery.Append(" begin catch ");
            strQuery.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strQuery.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            strQuery.Append(" raiserror(@err_msg,16,1) ");
            strQuery.Append(" rollback transaction ");
            strQuery.Append(" end catch ");
            strQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strQuery.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
    }
    #endregion
}
