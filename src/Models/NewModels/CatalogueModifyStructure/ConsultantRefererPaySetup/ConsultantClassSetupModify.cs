/*
 * Installs the SQL Server stored procedures that list, add and update rows of the servtype table.
 * Each script is built in a StringBuilder and run through DapperHelper.ExecuteSqlStatement.
 * DropProc removes the three procedures and must be called before the create methods, because a
 * plain CREATE PROCEDURE fails when a procedure of that name already exists. Each create method
 * reports its outcome through SharedModify.PostModifyLog, passing 1 and "Success" or 0 and the
 * exception message, while DropProc only writes failures to the console. No state is kept between
 * calls; every method builds and runs its own script.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ConsultantRefererPaySetup
{
    public class ConsultantClassSetupModify
    {
        /// <summary>
        /// Each drop runs in its own try block, so one failing statement does not stop the
        /// remaining drops; errors here go only to the console and are never passed to
        /// PostModifyLog.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The exists check against sys.procedures keeps the batch from failing when the
            // procedure is absent, as on a first install; the drop runs only when some procedure
            // name contains this text.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_ConsultantClassGet%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ConsultantClassGet   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // Clear empties the builder so the next script does not carry the previous statement
            // with it.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_ConsultantClassAdd%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ConsultantClassAdd   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_ConsultantClassUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ConsultantClassUpdate   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        public void ConsultantClassGet()
        {
            //---create procedure
            StringBuilder sb = new StringBuilder();
            // The search is a substring match: the pattern becomes '%'+@search+'%', so an empty
            // string matches every non-null SERVTYPE, and rows come back sorted by SERVTYPE.
            sb.Append(" create procedure sp_ConsultantCLassGet @search varchar(50) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select * from servtype where SERVTYPE like '%'+@search+'%' order by serVtype  ");
            sb.Append(" end ");
            try
            {
                // If the procedure still exists because DropProc was not run first, this call
                // throws and the catch below logs status 0 with the database message.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ConsultantCLassGet", 1, "Success", "api/RefererSetup/ConsultantClassSetup/ConsultantNameGet", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ConsultantCLassGet", 0, ex.Message, "api/RefererSetup/ConsultantClassSetup/ConsultantNameGet", 306);
            }
        }
        public void ConsultantClassInsert()
        {
            //---create procedure
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_ConsultantClassAdd @stid int,@servtype varchar(50),@status varchar(10) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  begin try  ");
            sb.Append(" begin transaction  ");
            // The new key is the current largest stid plus one, read inside the transaction; with
            // stid values 3 and 7 present, the new row gets 8.
            sb.Append(" declare @max_stid int ");
            sb.Append(" select @max_stid= max(stid)+1  from servtype ");
            // On an empty table max returns NULL, so isnull starts numbering at 1.
            sb.Append(" set @max_stid=isnull(@max_stid,1) ");
            sb.Append(" insert into servtype (stid, servtype, status) values (@max_stid, @servtype, @status ) ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // Severity 16 re-raises the caught message to the client, so the calling code receives
            // it as an error rather than a silent failure.
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ConsultantClassAdd", 1, "Success", "api/RefererSetup/ConsultantClassSetup/Insert", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ConsultantClassAdd", 0, ex.Message, "api/RefererSetup/ConsultantClassSetup/Insert", 306);
            }
        }
        public void ConsultantClassUpdate()
        {
            //---create procedure
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ConsultantClassUpdate @stid int,@servtype varchar(50),@status varchar(10) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  begin try  ");
            sb.Append(" begin transaction  ");
            // Rows are matched on @stid alone; when no row has that stid, the update changes
            // nothing and raises no error.
            sb.Append(" update servtype set servtype=@servtype, status=@status where stid=@stid  ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ConsultantClassUpdate", 1, "Success", "api/RefererSetup/ConsultantClassSetup/Update", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ConsultantClassUpdate", 0, ex.Message, "api/RefererSetup/ConsultantClassSetup/Update", 306);
            }
        }
    }

}
