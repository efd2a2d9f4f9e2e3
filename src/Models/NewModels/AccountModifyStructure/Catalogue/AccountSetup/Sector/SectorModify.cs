/*
 * Installs the SQL Server stored procedures that add and rename SECTOR rows by sending their
 * CREATE text through DapperHelper.ExecuteSqlStatement. DropProc must run before SectorInsert and
 * SectorUpdate, because CREATE procedure fails when a procedure of that name already exists. Each
 * create method reports its outcome through SharedModify.PostModifyLog: status 1 with "Success",
 * or status 0 with the exception message. DropProc only writes failures to the console. No state
 * is shared between calls, since every method builds its own statement.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System.Text;
using belmedor.api.Belmedor.Controllers;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.Sector
{
    public class SectorModify
    {
        /// <summary>
        /// Drops sp_SECTORInsert and then sp_SECTORUpdate, each in its own try block, so a failure
        /// on the first drop is written to the console and the second is still attempted. The if
        /// exists guard skips a drop when sys.procedures holds no name containing the text, so on a
        /// fresh database this does nothing.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_SECTORInsert%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_SECTORInsert   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Clear empties the builder so the update drop is sent as its own batch instead of
            // being appended to the insert drop text.
            stringBuilder.Clear();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_SECTORUpdate%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_SECTORUpdate   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_SECTORInsert. The code it stores is one more than the highest sect_code in
        /// SECTOR, or 100 when the table is empty, because max over no rows is null and isnull
        /// replaces it. For example, with codes 100 to 105 present the new row gets 106.
        /// </summary>
        public void SectorInsert()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("    ");
            stringBuilder.Append(" CREATE procedure sp_SECTORInsert(   ");
            stringBuilder.Append("  @SECT_CODE int,   ");
            stringBuilder.Append("  @SECTOR varchar(50)   ");
            stringBuilder.Append(" )   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin    ");
            stringBuilder.Append("    begin try        ");
            stringBuilder.Append("     begin transaction        ");
            stringBuilder.Append("    ");
            stringBuilder.Append("    ");
            stringBuilder.Append("    ");
            stringBuilder.Append(" declare @max_sect_code int   ");
            stringBuilder.Append("  select  @max_sect_code= max(sect_code)+1  from sector   ");
            stringBuilder.Append("  set @max_sect_code=isnull(@max_sect_code,100)   ");
            stringBuilder.Append("     ");
            stringBuilder.Append(" insert into SECTOR (   ");
            stringBuilder.Append("  SECT_CODE ,   ");
            stringBuilder.Append("  SECTOR   ");
            stringBuilder.Append(" )   ");
            stringBuilder.Append("    ");
            stringBuilder.Append(" values(   ");
            stringBuilder.Append("  @max_sect_code ,    ");
            stringBuilder.Append("  @SECTOR   ");
            stringBuilder.Append(" )   ");
            stringBuilder.Append("  commit transaction       ");
            stringBuilder.Append("  end try        ");
            // On any error inside the transaction, the catch block raises the captured message at
            // severity 16, so the client receives it as an exception, and then rolls the
            // transaction back.
            stringBuilder.Append("   begin catch        ");
            stringBuilder.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            stringBuilder.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            stringBuilder.Append("      raiserror(@err_msg,16,1)       ");
            stringBuilder.Append("          ");
            stringBuilder.Append("   rollback transaction       ");
            stringBuilder.Append("          ");
            stringBuilder.Append("  end catch       ");
            stringBuilder.Append(" end   ");
            try
            {
                // The success entry is logged only when the CREATE returns normally. An exception,
                // including the one raised when the procedure still exists, skips it and goes to
                // the catch block.
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

                SharedModify.PostModifyLog("sp_SECTORInsert", 1, "Success", "api/Sector/Insert", 465);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                // Failures are logged with status 0 and the exception message, under the same
                // name, route and number as the success entry. They are not rethrown, so the
                // method returns normally either way.
                SharedModify.PostModifyLog("sp_SECTORInsert",0, ex.Message,"api/Sector/Insert", 465);
            }
        }

        public void SectorUpdate()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("    ");
            stringBuilder.Append("  create procedure sp_SECTORUpdate(   ");
            stringBuilder.Append("   @SECT_CODE int,   ");
            stringBuilder.Append("  @SECTOR varchar(50)   ");
            stringBuilder.Append("  )   ");
            stringBuilder.Append("  as   ");
            stringBuilder.Append("  begin    ");
            stringBuilder.Append("    begin try        ");
            stringBuilder.Append("     begin transaction        ");
            stringBuilder.Append("  update SECTOR    ");
            stringBuilder.Append("  set    ");
            stringBuilder.Append("      ");
            stringBuilder.Append("  SECTOR=@SECTOR   ");
            stringBuilder.Append("    ");
            stringBuilder.Append("    ");
            stringBuilder.Append("    ");
            stringBuilder.Append("  where   ");
            stringBuilder.Append("    ");
            stringBuilder.Append("   SECT_CODE=@SECT_CODE    ");
            stringBuilder.Append("  commit transaction       ");
            stringBuilder.Append("  end try        ");
            stringBuilder.Append("   begin catch        ");
            stringBuilder.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            stringBuilder.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            stringBuilder.Append("      raiserror(@err_msg,16,1)       ");
            stringBuilder.Append("          ");
            stringBuilder.Append("   rollback transaction       ");
            stringBuilder.Append("          ");
            stringBuilder.Append("  end catch       ");
            stringBuilder.Append("  end   ");
            stringBuilder.Append("     ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

                SharedModify.PostModifyLog("sp_SECTORUpdate", 1, "Success", "api/Sector/Update", 465);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_SECTORUpdate",0, ex.Message, "api/Sector/Update", 465);
            }
        }
    }


}
