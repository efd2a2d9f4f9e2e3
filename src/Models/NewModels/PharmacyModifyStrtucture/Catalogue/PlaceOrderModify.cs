/*
 * Builds and runs SQL Server DDL for the order-line table tTender and for five stored procedures
 * that work on it. Each statement is assembled in a StringBuilder and sent through
 * DapperHelper.ExecuteSqlStatement. CREATE PROCEDURE fails when the name already exists, so
 * DropProc has to run before the create methods. tTenderCreate makes the table that the procedures
 * read and write. Each procedure-creating method passes its outcome to SharedModify.PostModifyLog:
 * status 1 with "Success", or 0 with the exception message. DropProc and tTenderCreate only write
 * failures to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    /// <summary>
    /// Stateless: each method owns its own StringBuilder and reaches the database only through the
    /// text it executes.
    /// </summary>
    public class PlaceOrderModify
    {
        /// <summary>
        /// Drops the five order procedures one batch at a time. Each batch looks in sys.procedures
        /// with a LIKE pattern that has % on both sides, so the test is met by any procedure whose
        /// name contains the text, and only then runs DROP PROC. Every batch has its own try block,
        /// so a failure on one is printed and the remaining drops still run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_PlaceOrderInsert%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_PlaceOrderInsert   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                // Errors are only printed and nothing reaches the caller, so a procedure that
                // could not be dropped shows up later as a failed CREATE in its create method.
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the builder so the next batch does not carry the previous drop text
            // with it.
            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_PlaceOrderSelect%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_PlaceOrderSelect   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_PlaceOrderDelete%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_PlaceOrderDelete   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_PlaceOrderUpdate%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_PlaceOrderUpdate   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_PlaceOrderDeleteEach%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_PlaceOrderDeleteEach   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates tTender with every column nullable and no key or identity column, so sn values
        /// come from the max-plus-one step in sp_PlaceOrderInsert. CREATE TABLE fails when the
        /// table already exists; that error is caught and printed, and nothing is logged through
        /// SharedModify, so a repeat call leaves the existing table as it is.
        /// </summary>
        public void tTenderCreate()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append(" CREATE TABLE [dbo].[tTender]( ");
            sqlStatement.Append(" \t[sn] [int] NULL, ");
            sqlStatement.Append(" \t[md_code] [int] NULL, ");
            sqlStatement.Append(" \t[particular] [varchar](50) NULL, ");
            sqlStatement.Append(" \t[pack] [varchar](10) NULL, ");
            sqlStatement.Append(" \t[qty] [int] NULL, ");
            sqlStatement.Append(" \t[rate] [float] NULL, ");
            sqlStatement.Append(" \t[amount] [float] NULL, ");
            sqlStatement.Append(" \t[limit] [int] NULL, ");
            sqlStatement.Append(" \t[s_price] [float] NULL, ");
            sqlStatement.Append(" \t[onminq] [int] NULL, ");
            sqlStatement.Append(" \t[bonus] [int] NULL, ");
            sqlStatement.Append(" \t[netrate] [float] NULL, ");
            sqlStatement.Append(" \t[netamount] [float] NULL, ");
            sqlStatement.Append(" \t[mrp] [float] NULL, ");
            sqlStatement.Append(" \t[c_price] [float] NULL, ");
            sqlStatement.Append(" \t[bal] [int] NULL, ");
            sqlStatement.Append(" \t[REMARKS] [varchar](20) NULL, ");
            // userid, login_id and session_id together mark which session's order list a row
            // belongs to; the select and delete procedures filter on all three.
            sqlStatement.Append(" \tuserid int, ");
            sqlStatement.Append(" \tlogin_id int, ");
            sqlStatement.Append(" \tsession_id int ");
            sqlStatement.Append(" ); ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_PlaceOrderInsert, which adds one order line for a drug. The whole procedure
        /// text goes out as one batch because CREATE PROCEDURE must be the first statement of its
        /// batch.
        /// </summary>
        public void PlaceOrderInsert()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append("    ");
            sqlStatement.Append(" create  proc sp_PlaceOrderInsert @md_code int, @qty int, @remark varchar(50),@userid int, @login_id int, @session_id int   ");
            sqlStatement.Append(" as   ");
            sqlStatement.Append(" begin   ");
            sqlStatement.Append(" begin try    ");
            sqlStatement.Append(" begin transaction   ");
            sqlStatement.Append("    ");
            sqlStatement.Append(" declare @sn int   ");
            // The next line number is one past the highest sn in the whole table, across all
            // sessions. On an empty table isnull turns the null max into 0, so the first line gets
            // sn 1; if the highest sn is 7, the new line gets 8. The lock, held to the commit, keeps
            // two sessions from taking the same sn.
            sqlStatement.Append(" set @sn = isnull((select max(sn) from tTender with (updlock, holdlock)), 0) + 1   ");
            sqlStatement.Append("    ");
            // Values come from the drug row whose MD_CODE equals @md_code: particular from
            // prodname, pack from unit and rate from S_PRICE, with limit fixed at 0. If no drug
            // row matches, the select yields nothing, so no line is inserted and no error is
            // raised. Unlisted columns such as amount, netrate and mrp stay null.
            sqlStatement.Append(" insert into ttender (sn, md_code,particular, pack, qty, rate, limit, remarks, userid, login_id, session_id)   ");
            sqlStatement.Append(" select @sn, @md_code, prodname, unit, @qty, S_PRICE, 0, @remark, @userid, @login_id, @session_id   ");
            sqlStatement.Append(" from drug where MD_CODE = @md_code   ");
            sqlStatement.Append(" commit transaction   ");
            sqlStatement.Append(" end try    ");
            // Any error in the try block lands here; the message is raised again at severity 16 so
            // the caller sees the failure, and then the open transaction is rolled back.
            sqlStatement.Append(" begin catch    ");
            sqlStatement.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sqlStatement.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sqlStatement.Append("     raiserror(@err_msg,16,1)   ");
            sqlStatement.Append("         rollback transaction   ");
            sqlStatement.Append(" end catch   ");
            sqlStatement.Append(" end ");

            try
            {
                // If either this call or the success log below throws, the catch block logs status
                // 0 with the exception message instead.
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());

                SharedModify.PostModifyLog("sp_PlaceOrderInsert", 1, "Success", "api/PlaceOrderInsert", 1039);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PlaceOrderInsert", 0, ex.Message, "api/PlaceOrderInsert", 1039);
            }
        }

        /// <summary>
        /// Creates sp_PlaceOrderSelect, which lists the order lines of one user, login and session
        /// in sn order. sn is shared by all sessions, so one session's numbers can have gaps: if
        /// session A adds a line (sn 1), session B adds one (sn 2) and A adds another (sn 3), A
        /// sees sn 1 and 3.
        /// </summary>
        public void PlaceOrderSelect()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append("    ");
            sqlStatement.Append(" create  proc sp_PlaceOrderSelect @userid int, @login_id int, @session_id int   ");
            sqlStatement.Append(" as   ");
            sqlStatement.Append(" begin   ");
            sqlStatement.Append(" select sn, md_code,particular, pack, qty, rate, limit, remarks from ttender where userid = @userid and session_id = @session_id and login_id = @login_id order by sn    ");
            sqlStatement.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());

                SharedModify.PostModifyLog("sp_PlaceOrderSelect", 1, "Success", "api/PlaceOrderSelect", 1039);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PlaceOrderSelect", 0, ex.Message, "api/PlaceOrderSelect", 1039);
            }
        }


        /// <summary>
        /// Creates sp_PlaceOrderDelete, which removes every order line with the given userid,
        /// login_id and session_id in one statement. Lines of other sessions are untouched, and
        /// when none match nothing is deleted and no error is raised.
        /// </summary>
        public void PlaceOrderDelete()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append(" create  proc sp_PlaceOrderDelete @userid int, @login_id int, @session_id int   ");
            sqlStatement.Append(" as   ");
            sqlStatement.Append(" begin   ");
            sqlStatement.Append(" begin try    ");
            sqlStatement.Append(" begin transaction   ");
            sqlStatement.Append(" delete from tTender where userid = @userid and session_id = @session_id and login_id = @login_id   ");
            sqlStatement.Append(" commit transaction   ");
            sqlStatement.Append(" end try    ");
            sqlStatement.Append(" begin catch    ");
            sqlStatement.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sqlStatement.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sqlStatement.Append("     raiserror(@err_msg,16,1)   ");
            sqlStatement.Append("         rollback transaction   ");
            sqlStatement.Append(" end catch   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());

                SharedModify.PostModifyLog("sp_PlaceOrderDelete", 1, "Success", "api/PlaceOrderDelete", 1039);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PlaceOrderDelete", 0, ex.Message, "api/PlaceOrderDelete", 1039);
            }
        }

        public void PlaceOrderUpdate()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append(" create  proc sp_PlaceOrderUpdate @sn int, @md_code int,@particular varchar(50), @pack varchar(10),  @qty int,@rate float, @limit int, @remarks varchar(50), @userid int,  ");
            sqlStatement.Append(" @login_id int, @session_id int ");
            sqlStatement.Append(" as ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" begin try  ");
            sqlStatement.Append(" begin transaction ");
            sqlStatement.Append(" update tTender set  md_code = @md_code, particular=@particular, pack=@pack, qty=@qty, rate=@rate, limit=@limit, remarks=@remarks ");
            sqlStatement.Append(" where sn = @sn ");
            sqlStatement.Append(" commit transaction ");
            sqlStatement.Append(" end try  ");
            sqlStatement.Append(" begin catch  ");
            sqlStatement.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sqlStatement.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sqlStatement.Append("     raiserror(@err_msg,16,1) ");
            sqlStatement.Append("         rollback transaction ");
            sqlStatement.Append(" end catch ");
            sqlStatement.Append(" end ");
            sqlStatement.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());

                SharedModify.PostModifyLog("sp_PlaceOrderUpdate", 1, "Success", "api/PlaceOrderUpdate", 1039);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PlaceOrderUpdate", 0, ex.Message, "api/PlaceOrderUpdate", 1039);
            }
        }

        /// <summary>
        /// Removes a single order line chosen by sn, only when it belongs to the given user, login
        /// and session.
        /// </summary>
        public void PlaceOrderDeleteEach()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append(" create proc sp_PlaceOrderDeleteEach @sn int, @userid int, @login_id int, @session_id int ");
            sqlStatement.Append(" as ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" begin try  ");
            sqlStatement.Append(" begin transaction ");
            // A sn that belongs to another session, or that no longer exists, matches no row, so
            // the call deletes nothing and raises no error.
            sqlStatement.Append(" delete from tTender where sn = @sn and userid = @userid and session_id = @session_id and login_id = @login_id ");
            sqlStatement.Append(" commit transaction ");
            sqlStatement.Append(" end try  ");
            sqlStatement.Append(" begin catch  ");
            sqlStatement.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sqlStatement.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sqlStatement.Append("     raiserror(@err_msg,16,1) ");
            sqlStatement.Append("         rollback transaction ");
            sqlStatement.Append(" end catch ");
            sqlStatement.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());

                SharedModify.PostModifyLog("sp_PlaceOrderDeleteEach", 1, "Success", "api/PlaceOrderDeleteEach", 1039);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PlaceOrderDeleteEach", 0,
                ex.Message, "api/PlaceOrderDeleteEach", 1039);
            }
        }
    }
}
