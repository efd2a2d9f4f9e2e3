/*
 * Installs three stored procedures over the bedrack table, for search, insert and edit, by sending
 * CREATE PROCEDURE text through DapperHelper.ExecuteSqlStatement. CREATE PROCEDURE does not
 * replace a procedure that already exists, so DropProc has to run before the three create methods
 * or each of them fails. Each create method records its outcome with SharedModify.PostModifyLog:
 * status 1 with "Success", or status 0 with the exception message, under a fixed procedure name
 * and route. Every failure is caught and written to the console, so no method throws to its
 * caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.WardBedNoSetup
{
    public class BedRackDefineModify
    {
        /// <summary>
        /// Each of the three drops runs in its own try, so a failed drop still lets the next one
        /// run. Drops are not logged, only written to the console on error.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The if exists guard turns the drop into a no-op on a database where the procedure
            // was never created, instead of raising an error.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_bedSetupSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_bedSetupSelect   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the builder for reuse; without it the next batch would be appended
            // after the previous one.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_bedInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_bedInsert  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_bedEdit%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_bedEdit  ");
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
        /// <summary>
        /// Creates sp_bedSetupSelect, which returns every bedrack column plus the matching ward's
        /// particular, filtered by one search text and ordered by bedno.
        /// </summary>
        public void BedRackGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" CREATE PROCEDURE sp_bedSetupSelect @search varchar(50)  ");
            sb.Append(" as   ");
            sb.Append(" begin  ");
            // The search text is wrapped in % on both sides, so it matches anywhere in the value:
            // searching "12" returns bed "A12" and every bed in a ward whose particular contains
            // "12". An empty search becomes '%%' and matches every non-null value. A bed with no
            // matching ward has a null particular, so it is returned only through its bedno.
            sb.Append(" select a.*, b.particular from bedrack a  left join ward b on a.wardno=b.wardno where b.particular like  '%'+@search+'%'   ");
            sb.Append("  or a.BEDNO like  '%'+@search+'%'   order by bedno ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // The log call comes after the execute inside the try, so status 1 is recorded
                // only when the CREATE ran without an exception.
                SharedModify.PostModifyLog("sp_bedSetupSelect", 1, "Success", "api/BedRack/Select", 332);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_bedSetupSelect", 0, ex.Message, "api/BedRack/Select", 332);
            }
           
        }

        /// <summary>
        /// Creates sp_bedInsert, which adds one bedrack row from its four arguments inside a
        /// transaction.
        /// </summary>
        public void BedRackInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_bedInsert(@bedno varchar(15),@wardno int ,@remarks varchar(20) ,@remarkstype varchar(20)  )   ");
            sb.Append(" as   ");
            sb.Append(" begin ");
            sb.Append(" \tbegin try  ");
            sb.Append(" \t\t\tbegin transaction    ");
            sb.Append(" Insert bedrack (bedno, wardno, remarks, remarkstype ) values (@bedno , @wardno, @remarks, @remarkstype)   ");
            sb.Append("  commit transaction ");
            sb.Append(" \t end try  ");
            // Inside the catch block, RAISERROR at severity 16 passes the original message back to
            // the caller without ending the block, so the rollback after it still undoes the open
            // transaction.
            sb.Append(" \tbegin catch  ");
            sb.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append(" \t ");
            sb.Append(" \trollback transaction ");
            sb.Append(" \t ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_bedInsert", 1, "Success", "api/BedRack/Insert", 332);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_bedInsert", 0, ex.Message, "api/BedRack/Insert", 332);
            }
        }

        /// <summary>
        /// Creates sp_bedEdit, which overwrites wardno, remarks and remarkstype on rows whose bedno
        /// equals the argument. This procedure cannot change bedno itself. A bedno with no row
        /// updates nothing and raises no error.
        /// </summary>
        public void BedRackUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_bedEdit (@bedno varchar(15),@wardno int ,@remarks varchar(20) ,@remarkstype varchar(20)  )   ");
            sb.Append(" as   ");
            sb.Append(" begin  ");
            sb.Append(" \tbegin try  ");
            sb.Append(" \t\t\tbegin transaction   ");
            sb.Append(" update bedrack set wardno=@wardno, remarks=@remarks, remarkstype=@remarkstype where   bedno=@bedno   ");
            sb.Append("  commit transaction ");
            sb.Append(" \t end try  ");
            sb.Append(" \tbegin catch  ");
            sb.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append(" \t ");
            sb.Append(" \trollback transaction ");
            sb.Append(" \t ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_bedEdit", 1, "Success", "api/BedRack/Update", 332);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_bedEdit", 0, ex.Message, "api/BedRack/Update", 332);
            }
        }


    }
}
