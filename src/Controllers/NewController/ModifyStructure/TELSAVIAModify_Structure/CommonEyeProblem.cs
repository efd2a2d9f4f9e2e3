/*
 * Creates SQL Server stored procedures for chief complaint detail rows by building each CREATE
 * PROCEDURE statement as text and running it once through DapperHelper.ExecuteSqlStatement with no
 * parameters. Three procedures work on Chief_Complain_details directly: insert one row, select
 * rows with patient data and age from MEMBER, and delete by mrdno. Three more use
 * TempCommonEyeProblems_details as a per-user staging list: stage a row, move all of a user's
 * staged rows into Chief_Complain_details, or discard them. Each method stands alone and can run
 * in any order, because the procedures only touch tables when later executed, not when created.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    public class CommonEyeProblem
    {
        //Chief Complain Detail Insert
        public void CommonEyeProblemDetailInsert()
        {
            // Every appended piece starts and ends with a space so keywords and names from
            // neighbouring pieces never run together in the final statement.
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_Chief_Complain_detailsInsert( ");
            sb.Append(" @mrdno varchar(15), ");
            sb.Append(" @title varchar(200), ");
            sb.Append(" @result varchar(200), ");
            sb.Append(" @tick_mark bit, ");
            sb.Append(" @ddate datetime, ");
            sb.Append(" @hospid int ");
            sb.Append(" ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            sb.Append(" insert into Chief_Complain_details( ");
            sb.Append(" mrdno , ");
            sb.Append(" title , ");
            sb.Append(" result, ");
            sb.Append(" tick_mark, ");
            sb.Append(" ddate, ");
            sb.Append(" hospid ");
            sb.Append(" ) ");
            sb.Append(" values( ");
            sb.Append(" @mrdno , ");
            sb.Append(" @title , ");
            sb.Append(" @result, ");
            sb.Append(" @tick_mark, ");
            sb.Append(" @ddate, ");
            sb.Append(" @hospid ");
            sb.Append(" ) ");
            sb.Append(" commit transaction ");
            sb.Append(" end try ");
            sb.Append(" begin catch ");
            // The catch block reads the error message, number and state, re-raises the message at
            // severity 16, state 1 so the caller sees it, and then rolls back the transaction
            // opened in the try block.
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                // The procedure is only created here, not executed; the statement is run once with
                // no parameters.
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception ex)
            {
                // Any exception from the call is written to the console and not rethrown, so the
                // caller gets no signal that the procedure was not created.
                Console.Write("Error info:" + ex.Message);
            }


        }

        //Chief Complain Detail Select
        public void CommonEyeProblemDetailSelect()
        {
            StringBuilder sb = new StringBuilder();
            // The default '0' works as "no filter": calling without @mrdno, or with '0', takes the
            // first branch and returns every row; any other value takes the second branch and
            // returns only that mrdno's rows.
            sb.Append(" create procedure sp_Chief_Complain_detailsSelect(@mrdno varchar(15) ='0' ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            sb.Append(" if (@mrdno = '0') ");
            sb.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark, a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex, ");
            sb.Append(" Case ");
            // DATEDIFF(YY) counts calendar year boundaries, not full years, so the age is reduced
            // by one when adding that many years to DOB lands after today; for a June birthday
            // checked in March 24 years later, DATEDIFF gives 24, the shifted date falls in June
            // after today, and the age is 23.
            sb.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            sb.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            sb.Append(" else ");
            sb.Append(" DateDiff(YY,b.DOB,getdate()) ");
            sb.Append(" end ");
            sb.Append(" as age ");
            sb.Append(" from Chief_Complain_details a ");
            // Left joins keep detail rows that have no matching MEMBER row; their member columns
            // come back NULL, and so does age, because DATEDIFF and DATEADD return NULL for a NULL
            // DOB.
            sb.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            sb.Append(" left join (select distinct mrdno from VisionandRefraction) c on a.mrdno=c.mrdno ");
            sb.Append(" else ");
            // This branch repeats the first query exactly and adds only the mrdno filter, so
            // column changes must be made in both branches.
            sb.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark, a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex, ");
            sb.Append(" Case ");
            sb.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            sb.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            sb.Append(" else ");
            sb.Append(" DateDiff(YY,b.DOB,getdate()) ");
            sb.Append(" end ");
            sb.Append(" as age ");
            sb.Append(" from Chief_Complain_details a ");
            sb.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            sb.Append(" left join (select distinct mrdno from VisionandRefraction) c on a.mrdno=c.mrdno ");
            sb.Append(" where a.mrdno=@mrdno ");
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
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }

        //Chief Complain Detail Delete
        public void CommonEyeProblemDetailDelete()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_Chief_Complain_detailsDelete(@mrdno varchar(15)) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            // Every row with the given mrdno is removed; if none match, the delete affects zero
            // rows and raises no error.
            sb.Append(" delete from Chief_Complain_details ");
            sb.Append(" where mrdno=@mrdno ");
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
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }


        #region Temp
        //Temp Chief Complain Detail Insert
        public void TempCommonEyeProblemDetailInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_TempCommonEyeProblems_detailsInsert ");
            sb.Append(" @title varchar(200), ");
            sb.Append(" @result varchar(200) , ");
            sb.Append(" @tick_mark bit , ");
            sb.Append(" @userid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            sb.Append(" insert into TempCommonEyeProblems_details ");
            // Only result is upper-cased on the way in; title is stored as given, and rows are
            // keyed only by userid, so each user builds a separate staging list.
            sb.Append(" (title, result, tick_mark, userid) values (@title, Upper(@result), @tick_mark, @userid) ");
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
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }



        // Chief Complain Detail BULK INSERT FROM Temp
        public void TempCommonEyeProblemDetailBulkInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_TempCommonEyeProblems_detailsBulkInsert ");
            sb.Append(" @ddate datetime, ");
            sb.Append(" @hospid int, ");
            sb.Append(" @mrdno varchar(15), ");
            sb.Append(" @userid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            sb.Append(" insert into Chief_Complain_details ");
            sb.Append(" ( ");
            sb.Append(" title, result, tick_mark, ddate, hospid, mrdno ");
            sb.Append(" ) ");
            // Every staged row for the user is copied, and each copy is stamped with the same
            // @ddate, @hospid and @mrdno; result keeps the upper-casing applied when it was
            // staged.
            sb.Append(" select title, result, tick_mark, @ddate, @hospid, @mrdno ");
            sb.Append(" from TempCommonEyeProblems_details where userid=@userid ");
            // The delete follows the copy inside the same transaction, so staged rows are either
            // both copied and cleared or, on error, left untouched; a user with no staged rows
            // makes both statements affect nothing.
            sb.Append(" delete from TempCommonEyeProblems_details where userid=@userid ");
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
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }


        //Temp Chief Complain Detail Delete
        public void TempCommonEyeProblemDetailDelete()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_TempCommonEyeProblems_detailsDelete @userid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            // Removes the user's staged rows without copying them into Chief_Complain_details;
            // other users' rows are not affected.
            sb.Append(" delete from TempCommonEyeProblems_details where userid=@userid ");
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
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }
        #endregion


    }
}
