/*
 * Installs three cash-party stored procedures on SQL Server by sending T-SQL text through
 * DapperHelper.ExecuteSqlStatement. DropProc removes existing copies first, and it must run before
 * the three create methods, because CREATE PROCEDURE fails when the name already exists. That
 * failure is caught, printed and logged as status 0, not thrown. Each create method builds its
 * script in a fresh StringBuilder, runs it, and reports status 1 with "Success" or status 0 with
 * the exception message to SharedModify.PostModifyLog, under the procedure name and an API route.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    public class CashPartyModify
    {
        /// <summary>
        /// Runs three separate "if exists ... drop" batches, each in its own try. A failed drop is
        /// printed to the console and the next one is still attempted. Nothing is sent to
        /// PostModifyLog here, and no exception leaves the method.
        /// </summary>
        public void DropProc()
        {
            StringBuilder str_sql_drop = new StringBuilder();

            /* 1 sp_accodeselect1 */
            str_sql_drop.Append(" if exists (select name from sys.procedures ");
            str_sql_drop.Append(" where (name like '%sp_accodeselect1%' ) ");
            str_sql_drop.Append(" ) ");
            str_sql_drop.Append(" begin ");
            str_sql_drop.Append(" drop proc sp_accodeselect1   ");
            str_sql_drop.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drop.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }


            /* 2 sp_CashPartyEntry */
            str_sql_drop.Clear();
            // The builder was cleared just above, so this batch holds only the sp_CashPartyEntry
            // drop. Without the Clear the earlier drop script would be sent again in front of it.
            str_sql_drop.Append(" if exists (select name from sys.procedures ");
            str_sql_drop.Append(" where (name like '%sp_CashPartyEntry%' ) ");
            str_sql_drop.Append(" ) ");
            str_sql_drop.Append(" begin ");
            str_sql_drop.Append(" drop proc sp_CashPartyEntry   ");
            str_sql_drop.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drop.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }

            /* 3 sp_CashPartyEdit */
            str_sql_drop.Clear();
            str_sql_drop.Append(" if exists (select name from sys.procedures ");
            str_sql_drop.Append(" where (name like '%sp_CashPartyEdit%' ) ");
            str_sql_drop.Append(" ) ");
            str_sql_drop.Append(" begin ");
            str_sql_drop.Append(" drop proc sp_CashPartyEdit   ");
            str_sql_drop.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drop.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }
        }

        public void AcCodeSelectSearch()
        {
            StringBuilder str_sql_accodeselect = new StringBuilder();

            // The returned pan column is the pan number as text when it is above zero, otherwise
            // REG_NO, otherwise an empty string. For example, pan NULL with REG_NO 'R-7' gives
            // 'R-7', and pan 123 gives '123'.
            str_sql_accodeselect.Append("  CREATE procedure sp_accodeselect1 @search varchar(100)  ");
            str_sql_accodeselect.Append("  as  ");
            str_sql_accodeselect.Append("  select ac_code,sbname, particular,  ");
            str_sql_accodeselect.Append("  case when  ISNULL( pan,0)>0 then CAST( ISNULL(pan,0) as varchar) else isnull(REG_NO,'') end  as pan  ");
            // A row matches when particular or the computed pan text contains @search. The
            // computed text is never NULL, so an empty @search turns the pattern into '%%', which
            // every row matches, and the whole view is returned.
            str_sql_accodeselect.Append("  from ac_code_view where ( particular like '%'+@search+'%' ) or  ");
            str_sql_accodeselect.Append("  case when  ISNULL( pan,0)>0 then CAST( ISNULL(pan,0) as varchar) else isnull(REG_NO,'') end  ");
            str_sql_accodeselect.Append("  like '%'+@search+'%' or  ");
            str_sql_accodeselect.Append("  case when  ISNULL( pan,0)>0 then CAST( ISNULL(pan,0) as varchar) else isnull(REG_NO,'') end like '%'+@search+'%'  ");
            try
            {
                // The success log is written only after the CREATE succeeds. If
                // ExecuteSqlStatement throws, control jumps to the catch, which logs the same
                // procedure name and route with status 0 and the server's message.
                DapperHelper.ExecuteSqlStatement(str_sql_accodeselect.ToString());

                SharedModify.PostModifyLog("sp_accodeselect1", 1, "Success", "api/AccodeSelectAll/{search}", 1037);
            }
            catch (Exception ex) {
                // The error is printed and logged but not rethrown, so this method returns
                // normally even when the procedure was not created.
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_accodeselect1", 0, ex.Message, "api/AccodeSelectAll/{search}", 1037);
            } 
            
        }

        /// <summary>
        /// Creates the procedure that adds one csparty row inside a transaction and numbers it from
        /// the current highest code.
        /// </summary>
        public void CashPartyEntry()
        {
            StringBuilder str_sql_insertnewcashparty = new StringBuilder();

            str_sql_insertnewcashparty.Append("   ");
            str_sql_insertnewcashparty.Append("   ");
            // Parameters bind by name or by this order. Here code comes first, while
            // sp_CashPartyEdit takes it last, so positional callers must not share one argument
            // order between the two.
            str_sql_insertnewcashparty.Append(" CREATE proc sp_CashPartyEntry @code int, @particular varchar(50),@reg_no varchar(30),@address varchar(50),@status varchar(10),@userid int,@pan int,  ");
            str_sql_insertnewcashparty.Append(" @dda varchar(30),@ncda varchar(30),@telephone varchar(30),@ac_link_code int,@ref_code varchar(30),@mobile varchar(30),@email varchar(30)  ");
            str_sql_insertnewcashparty.Append(" as  ");
            str_sql_insertnewcashparty.Append(" begin  ");
            str_sql_insertnewcashparty.Append(" begin try   ");
            str_sql_insertnewcashparty.Append("     begin transaction     ");
            str_sql_insertnewcashparty.Append("     declare @new_code int     ");
            // The updlock and holdlock hints keep the max(code) read locked until commit. A second
            // concurrent entry therefore waits instead of reading the same maximum and inserting
            // the same code. On an empty table max returns NULL, isnull turns it into 0, and the
            // first party gets code 1. With a current maximum of 41 the new row gets 42.
            str_sql_insertnewcashparty.Append("     set @new_code = isnull ((select  max(code) from csparty with (updlock, holdlock)),0)+1    ");
            str_sql_insertnewcashparty.Append("         INSERT INTO csparty (code, particular, reg_no, address, status, userid, pan, dda, ncda, telephone, ac_link_code, ref_code, mobile, email)  ");
            str_sql_insertnewcashparty.Append("         VALUES (@new_code, @particular, @reg_no, @address, @status, @userid, @pan, @dda, @ncda, @telephone, @ac_link_code, @ref_code, @mobile, @email);  ");
            str_sql_insertnewcashparty.Append("     commit transaction  ");
            str_sql_insertnewcashparty.Append("     end try  ");
            str_sql_insertnewcashparty.Append("     begin catch  ");
            str_sql_insertnewcashparty.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            str_sql_insertnewcashparty.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            // RAISERROR at severity 16 passes the original message back to the caller but does not
            // end the batch. The ROLLBACK that follows therefore still runs and undoes the insert.
            str_sql_insertnewcashparty.Append("     raiserror(@err_msg,16,1)  ");
            str_sql_insertnewcashparty.Append("     rollback transaction  ");
            str_sql_insertnewcashparty.Append("     end catch  ");
            str_sql_insertnewcashparty.Append(" end  ");
            try 
	        {
                DapperHelper.ExecuteSqlStatement(str_sql_insertnewcashparty.ToString());

                SharedModify.PostModifyLog("sp_CashPartyEntry", 1, "Success", "api/CashPartyEntry", 1037);
	        }
	        catch (Exception ex) {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_CashPartyEntry", 0, ex.Message, "api/CashPartyEntry", 1037);
            }
        }

        public void CashPartyEdit()
        {
            StringBuilder str_sql_newcashpartyedit = new StringBuilder();

            str_sql_newcashpartyedit.Append("   ");
            str_sql_newcashpartyedit.Append("   ");
            // @code is the last parameter here, so a caller passing values by position must put it
            // at the end.
            str_sql_newcashpartyedit.Append(" create  proc sp_CashPartyEdit @particular varchar(50),@reg_no varchar(30),@address varchar(50),@status varchar(10),@userid int,@pan int,  ");
            str_sql_newcashpartyedit.Append(" @dda varchar(30),@ncda varchar(30),@telephone varchar(30),@ac_link_code int,@ref_code varchar(30),@mobile varchar(30),@email varchar(30), @code int  ");
            str_sql_newcashpartyedit.Append(" as  ");
            str_sql_newcashpartyedit.Append(" begin  ");
            str_sql_newcashpartyedit.Append(" begin try   ");
            str_sql_newcashpartyedit.Append("     begin transaction     ");
            str_sql_newcashpartyedit.Append("         update csparty set particular=@particular, reg_no=@reg_no, address=@address, status=@status, userid=@userid, pan=@pan,   ");
            str_sql_newcashpartyedit.Append("         dda=@dda,  ncda=@ncda, telephone=@telephone, ac_link_code=@ac_link_code, ref_code=@ref_code, mobile=@mobile, email=@email where code=@code  ");
            str_sql_newcashpartyedit.Append("     commit transaction  ");
            str_sql_newcashpartyedit.Append("     end try  ");
            str_sql_newcashpartyedit.Append("     begin catch  ");
            str_sql_newcashpartyedit.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            str_sql_newcashpartyedit.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            str_sql_newcashpartyedit.Append("     raiserror(@err_msg,16,1)  ");
            str_sql_newcashpartyedit.Append("     rollback transaction  ");
            str_sql_newcashpartyedit.Append("     end catch  ");
            str_sql_newcashpartyedit.Append(" end ");
            try 
	        {
                DapperHelper.ExecuteSqlStatement(str_sql_newcashpartyedit.ToString());

                SharedModify.PostModifyLog("sp_CashPartyEdit", 1, "Success", "api/CashPartyEdit", 1037);
	        }
	        catch (Exception ex) {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_CashPartyEdit", 0, ex.Message, "api/CashPartyEdit", 1037);
            }
        }
    }
}
