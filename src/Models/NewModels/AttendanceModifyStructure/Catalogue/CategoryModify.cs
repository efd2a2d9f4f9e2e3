/*
 * Rebuilds three SQL Server stored procedures over the emptype table by sending raw T-SQL through
 * DapperHelper.ExecuteSqlStatement. DropProc removes any existing copies first. The other three
 * methods issue plain create proc, which fails when a procedure of that name already exists, so
 * DropProc has to run before them. Each create method reports its outcome through
 * SharedModify.PostModifyLog, with 1 and "Success" or with 0 and the exception message, while
 * DropProc only writes errors to the console. No exception leaves any method, so a caller cannot
 * tell from the call itself whether it worked.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    /// <summary>
    /// Holds no state; every method builds its SQL in a local StringBuilder.
    /// </summary>
    public class CategoryModify 
    {
        /// <summary>
        /// Each of the three drop statements runs in its own try block, so a failure on one still
        /// lets the next be attempted.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sbA = new StringBuilder();

         
            // The existence check matches the name as a substring through like, while the drop
            // itself names the procedure exactly.
            sbA.Append("  if exists (select name from sys.procedures  ");
            sbA.Append("  where (name like '%sp_CategorySelect%' )  ");
            sbA.Append("  )  ");
            sbA.Append("  begin  ");
            sbA.Append("  drop proc sp_CategorySelect   ");
            sbA.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbA.ToString(), null, null);
            }
            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);

            }
            // Clear empties the builder so the next statement does not carry the previous drop
            // text along with it.
            sbA.Clear();
            sbA.Append("  if exists (select name from sys.procedures  ");
            sbA.Append("  where (name like '%sp_CategoryInsert%' )  ");
            sbA.Append("  )  ");
            sbA.Append("  begin  ");
            sbA.Append("  drop proc sp_CategoryInsert   ");
            sbA.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbA.ToString(), null, null);
            }
            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);

            }
            sbA.Clear();
            sbA.Append("  if exists (select name from sys.procedures  ");
            sbA.Append("  where (name like '%sp_CategoryUpdate%' )  ");
            sbA.Append("  )  ");
            sbA.Append("  begin  ");
            sbA.Append("  drop proc sp_CategoryUpdate   ");
            sbA.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sbA.ToString(), null, null);
            }
            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);

            }

        }
        public void CategorySelect()
        {

            StringBuilder sbA = new StringBuilder();

            // Wrapping @search in % on both sides means an empty string gives '%%', which matches
            // every row whose emptype is not null, and a search of 'ab' matches both 'lab' and
            // 'abc'.
            sbA.Append(" create proc sp_CategorySelect  @search varchar(50)\r\n                        as\r\n                        begin\r\n                        select * from emptype \r\n                        where emptype like '%'+@search+'%'\r\n                        end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sbA.ToString(), null, null);
                SharedModify.PostModifyLog("sp_CategorySelect", 1, "Success", "api/CategorySelect", 306);
            }
            catch (Exception ex)
            {

                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CategorySelect", 0, ex.Message, "api/CategorySelect", 306);
            }

        }

        public void CategoryInsert()
        {

            StringBuilder sbA = new StringBuilder();

            // The procedure accepts @emptype_id but inserts max(emptype_id)+1 in its place: with
            // existing ids 3 and 7 the new row gets 8, and on an empty table isnull turns the null
            // max into 0, giving 1. The read and the insert share one transaction, and on error
            // the message is re-raised at severity 16 before the rollback runs.
            sbA.Append(" \r\n                        create proc sp_CategoryInsert @emptype_id int, @emptype varchar(50)\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        \t\t\tbegin transaction \r\n                        \r\n                        declare @max_emptype_id int\r\n                        select @max_emptype_id = isnull(max(emptype_id),0)+1 from emptype\r\n                        insert into emptype (emptype_id , emptype ) values (@max_emptype_id , @emptype)\r\n                        \r\n                        \r\n                        commit transaction\r\n                        end try \r\n                        \tbegin catch \r\n                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                        \trollback transaction\r\n                        end catch\r\n                        end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sbA.ToString(), null, null);
                SharedModify.PostModifyLog("sp_CategoryInsert", 1, "Success", "api/CategoryInsert", 306);
            }
            catch (Exception ex)
            {

                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CategoryInsert", 0, ex.Message, "api/CategoryInsert", 306);
            }


        }


        public void CategoryUpdate()
        {

            StringBuilder sbA = new StringBuilder();

            // Updates only rows whose emptype_id equals the argument; an id that matches nothing
            // changes zero rows and raises no error.
            sbA.Append(" \r\n                        create proc sp_CategoryUpdate @emptype_id int, @emptype varchar(50)\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        \t\t\tbegin transaction \r\n                        update emptype set emptype=@emptype where emptype_id=@emptype_id\r\n                        \r\n                        commit transaction\r\n                        end try \r\n                        \tbegin catch \r\n                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                        \trollback transaction\r\n                        end catch\r\n                        end\r\n                         ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sbA.ToString(), null, null);
                SharedModify.PostModifyLog("sp_CategoryUpdate", 1, "Success", "api/CategoryUpdate", 306);
            }
            catch (Exception ex)
            {

                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CategoryUpdate", 0, ex.Message, "api/CategoryUpdate", 306);
            }


        }



    }
}
