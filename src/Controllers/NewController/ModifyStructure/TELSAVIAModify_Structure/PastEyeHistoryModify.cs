/*
 * Builds T-SQL scripts and runs them to create six stored procedures for past eye history records.
 * Three procedures add, list and delete rows of Past_Eye_History_details by mrdno. The other three
 * handle staging: rows are staged per userid in TempPast_Eye_History_details, then either moved in
 * one transaction into the main table under one patient and date, or discarded. Each method
 * assembles one CREATE PROCEDURE text and runs it through DapperHelper.ExecuteSqlStatement,
 * printing any exception instead of passing it on. The methods share no state, and the order of
 * calls does not matter.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    #region PastEyeHistory
    public class PastEyeHistoryModify
    {
        /// <summary>
        /// Creates sp_Past_Eye_History_detailsInsert, which inserts one history row whose columns
        /// map one to one onto the parameters. The result is stored as passed, without the
        /// uppercasing done on the staging path.
        /// </summary>
        public void PastEyeHistoryDetailsInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_Past_Eye_History_detailsInsert( ");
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
            // The explicit transaction around the single insert lets the catch block undo it when
            // the insert raises an error.
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into Past_Eye_History_details( ");
            strQuery.Append(" mrdno , ");
            strQuery.Append(" title , ");
            strQuery.Append(" result, ");
            strQuery.Append(" tick_mark, ");
            strQuery.Append(" ddate, ");
            strQuery.Append(" hospid ");
            strQuery.Append(" ) ");
            strQuery.Append(" values( ");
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
            // Only the message is raised again, at severity 16, so the caller sees the original
            // error text. Because raiserror inside catch does not end execution, the rollback
            // after it still runs.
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
                // Any exception is printed and swallowed. The method always returns normally, and
                // the caller cannot tell whether the procedure now exists.
                Console.Write("Error info:" + ex.Message);

            }
        }
        public void PastEyeHistoryDetailsSelect()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_Past_Eye_History_detailsSelect(@mrdno varchar(15) ='0' ) ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            // The if/else picks between an unfiltered select and the same select with a where
            // clause on mrdno, so the columns returned never change.
            strQuery.Append(" if (@mrdno = '0') ");
            strQuery.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark, a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex, ");
            strQuery.Append(" Case ");
            // Age counts completed years. DATEDIFF(YY) gives the number of year boundaries
            // crossed, and one is subtracted when DOB shifted forward by that number still lies
            // after today. Example: 30 boundaries crossed and the birthday still to come this year
            // gives 29.
            strQuery.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            strQuery.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            strQuery.Append(" else ");
            strQuery.Append(" DateDiff(YY,b.DOB,getdate()) ");
            strQuery.Append(" end ");
            strQuery.Append(" as age ");
            strQuery.Append(" from Past_Eye_History_details a ");
            // The left join keeps history rows that have no matching MEMBER by hospid. Patient
            // fields and age are null for those rows.
            strQuery.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            // VisionandRefraction is reduced to one row per mrdno, so a patient with several such
            // rows still gets each history row once.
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
            strQuery.Append(" from Past_Eye_History_details a ");
            strQuery.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            strQuery.Append(" left join (select distinct mrdno from VisionandRefraction) c on a.mrdno=c.mrdno ");
            // Only the else branch filters. An mrdno that is literally '0' would be treated as a
            // request for all rows.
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
        /// <summary>
        /// Creates sp_Past_Eye_History_detailsDelete, which deletes every history row for the given
        /// mrdno at once. The parameter has no default, and a value with no matching rows deletes
        /// nothing.
        /// </summary>
        public void PastEyeHistoryDetailsDelete()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_Past_Eye_History_detailsDelete(@mrdno varchar(15)) ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" delete from Past_Eye_History_details ");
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
        public void TempPastEyeHistoryDetailsInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempPast_Eye_History_detailsInsert ");
            strQuery.Append(" @title varchar(200), ");
            strQuery.Append(" @result varchar(200) , ");
            strQuery.Append(" @tick_mark bit , ");
            strQuery.Append(" @userid int ");
            strQuery.Append("  ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into TempPast_Eye_History_details ");
            // Result is uppercased before it is stored. The move into the main table copies it as
            // is, so history entered through staging keeps uppercase results.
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
        public void TempPastEyeHistoryDetailsBulkInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempPast_Eye_History_detailsBulkInsert ");
            strQuery.Append(" @ddate datetime, ");
            strQuery.Append(" @hospid int, ");
            strQuery.Append(" @mrdno varchar(15), ");
            strQuery.Append(" @userid int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into Past_Eye_History_details ");
            strQuery.Append(" ( ");
            strQuery.Append(" title, result, tick_mark, ddate, hospid, mrdno ");
            strQuery.Append(" ) ");
            strQuery.Append(" select title, result, tick_mark, @ddate, @hospid, @mrdno ");
            strQuery.Append(" from TempPast_Eye_History_details where userid=@userid ");
            // Deleting after copying, within one transaction, means a failed copy leaves the
            // staged rows in place. If the user has no staged rows, both statements affect
            // nothing.
            strQuery.Append(" delete from TempPast_Eye_History_details where userid=@userid ");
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
        /// Creates sp_TempPast_Eye_History_detailsDelete, which drops all staging rows for one user
        /// without saving them. Rows staged by other users are left untouched.
        /// </summary>
        public void TempPastEyeHistoryDetailsDelete()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempPast_Eye_History_detailsDelete @userid int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" delete from TempPast_Eye_History_details where userid=@userid ");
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
                // As in the other creators, errors are printed rather than passed on, so the
                // caller sees no difference between success and failure.
                Console.Write("Error info:" + ex.Message);

            }
        }
    }
    #endregion
}
