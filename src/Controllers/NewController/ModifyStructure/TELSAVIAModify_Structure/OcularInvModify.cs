/*
 * Builds T-SQL scripts and runs them to create six stored procedures for ocular investigation
 * records, following the same pattern as the examination set. Three procedures insert, list and
 * delete rows of ocular_investigation_Detail by mrdno. The other three stage rows per userid in
 * TempOcular_Investigation_Detail and then either move them into the main table for one patient
 * and date, or drop them. Each method builds a single CREATE PROCEDURE text and runs it through
 * DapperHelper.ExecuteSqlStatement. Any error is printed to the console, and no method returns a
 * result.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    #region OcularInvestigation
    public class OcularInvModify
    {
        /// <summary>
        /// Creates sp_ocular_investigation_DetailInsert, which writes one investigation row from
        /// its parameters. Unlike the staging insert, it does not uppercase result.
        /// </summary>
        public void OcularInvDetailInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_ocular_investigation_DetailInsert( ");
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
            // The insert sits inside an explicit transaction, so the catch block below has an open
            // transaction to roll back when the insert fails.
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into ocular_investigation_Detail( ");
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
            // Only the error message is raised again, at severity 16, so the client sees the
            // original text. Execution continues in the catch block, so the rollback below still
            // runs.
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
                // Exceptions are swallowed after being printed, so a failed create, for example
                // one rejected because the procedure already exists, is never reported to the
                // caller.
                Console.Write("Error info:" + ex.Message);

            }
        }
        public void OcularInvDetailSelect()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_ocular_investigation_DetailSelect(@mrdno varchar(15)='0') ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            // The branch is chosen by the parameter value. Both selects return the same columns,
            // so callers receive one result shape either way.
            strQuery.Append(" if (@mrdno = '0') ");
            strQuery.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark,a.ddate, b.PNAME, b.ADDRESS,b.contact,b.MartialStatus,b.sex,b.Occupation, ");
            strQuery.Append(" Case ");
            // Whole-year age is computed by taking the year-boundary count from DATEDIFF and
            // subtracting one when DOB plus that many years is still in the future. Example: with
            // 40 boundaries crossed and the birthday still ahead this year, the result is 39.
            strQuery.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            strQuery.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            strQuery.Append(" else ");
            strQuery.Append(" DateDiff(YY,b.DOB,getdate()) ");
            strQuery.Append(" end ");
            strQuery.Append(" as age ");
            strQuery.Append(" from ocular_investigation_Detail a ");
            // The left join keeps investigation rows even when no MEMBER has their hospid. Those
            // rows carry nulls for the patient columns and for age.
            strQuery.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            strQuery.Append(" else ");
            strQuery.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark,a.ddate, b.PNAME, b.ADDRESS,b.contact,b.MartialStatus,b.sex,b.Occupation, ");
            strQuery.Append(" Case ");
            strQuery.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            strQuery.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            strQuery.Append(" else ");
            strQuery.Append(" DateDiff(YY,b.DOB,getdate()) ");
            strQuery.Append(" end ");
            strQuery.Append(" as age ");
            strQuery.Append(" from ocular_investigation_Detail a ");
            strQuery.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            // This where clause belongs only to the else branch, so it filters only when @mrdno is
            // not '0'.
            strQuery.Append(" where a.mrdno =@mrdno ");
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
        /// Creates sp_ocular_investigation_DetailDelete, which deletes all investigation rows that
        /// share the given mrdno in one statement. If no rows match, nothing is deleted and no
        /// error is raised.
        /// </summary>
        public void OcularInvDetailDelete()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_ocular_investigation_DetailDelete(@mrdno varchar(15)) ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" delete from ocular_investigation_Detail ");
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
        public void TempOcularInvDetailInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempOcular_Investigation_DetailInsert ");
            strQuery.Append(" @title varchar(200), ");
            strQuery.Append(" @result varchar(200) , ");
            strQuery.Append(" @tick_mark bit , ");
            strQuery.Append(" @userid int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into TempOcular_Investigation_Detail ");
            // Result is uppercased as it is staged. The bulk insert copies it without change, so
            // investigation rows that arrive through staging carry uppercase results.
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
        public void TempOcularInvDetailBulkInsert()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempOcular_Investigation_DetailBulkInsert ");
            strQuery.Append(" @ddate datetime, ");
            strQuery.Append(" @hospid int, ");
            strQuery.Append(" @mrdno varchar(15), ");
            strQuery.Append(" @userid int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" insert into Ocular_Investigation_Detail ");
            strQuery.Append(" ( ");
            strQuery.Append(" title, result, tick_mark, ddate, hospid, mrdno ");
            strQuery.Append(" ) ");
            strQuery.Append(" select title, result, tick_mark, @ddate, @hospid, @mrdno ");
            strQuery.Append(" from TempOcular_Investigation_Detail where userid=@userid ");
            // The staging rows are cleared only after the copy, and within the same transaction. A
            // failure in either statement rolls back both, so rows are neither lost nor copied
            // twice.
            strQuery.Append(" delete from TempOcular_Investigation_Detail where userid=@userid ");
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
        /// Creates sp_TempOcular_Investigation_DetailDelete, which empties one user's staging rows
        /// without writing anything to the main table.
        /// </summary>
        public void TempOcularInvDetailDelete()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create procedure sp_TempOcular_Investigation_DetailDelete @userid int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            strQuery.Append(" begin try ");
            strQuery.Append(" begin transaction ");
            strQuery.Append(" delete from TempOcular_Investigation_Detail where userid=@userid ");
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
                // Errors are only printed. The method returns normally either way, and that is why
                // the controller always reaches its Ok result.
                Console.Write("Error info:" + ex.Message);

            }
        }
    }
    #endregion
}
