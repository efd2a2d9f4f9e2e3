/*
 * Maintains four stored procedures that add and rename rows of the datatype and datatype1 tables.
 * DropProc removes existing copies first, and it has to run before the create methods, because
 * CREATE PROC fails when the name is already taken. Each create method assembles its T-SQL in a
 * StringBuilder, runs it once through DapperHelper.ExecuteSqlStatement, and records the outcome
 * with PostModifyLog: status 1 with "Success", or 0 with the exception message. No exception
 * leaves any method; failures are printed to the console and, for creates, also logged.
 */
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryModifyStructure.Catalogue
{
    public class DatatypeModify
    {
     /// <summary>
     /// Runs four independent IF EXISTS ... DROP batches. Each runs in its own try, so one failed
     /// drop does not stop the ones after it. Drops are printed on failure but never logged.
     /// </summary>
     public void DropProc()
    {
        StringBuilder sb = new StringBuilder();        

        sb.Append(" if exists (select name from sys.procedures ");
        // The LIKE pattern matches any procedure whose name contains this text, while the DROP
        // names the exact procedure. If only a longer-named procedure matches, the drop raises an
        // error, and the catch prints it.
        sb.Append(" where (name like '%sp_DatatypeInsert%' ) ");
        sb.Append(" ) ");
        sb.Append(" begin ");
        sb.Append(" drop proc sp_DatatypeInsert  ");
        sb.Append(" end ");

        try
        {  
          Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);          
        }  
 
        catch (Exception ex)  
        {  
            Console.Write("Error info:" + ex.Message);  
        }
      
      // Clear empties the shared builder; without it, the next batch would still begin with the
      // previous drop statement.
      sb.Clear();
      sb.Append(" if exists (select name from sys.procedures ");
      sb.Append(" where (name like '%sp_DatatypeUpdate%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_DatatypeUpdate  ");
      sb.Append(" end ");

        try
        {
            Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
        }

        catch (Exception ex)
        {
            Console.Write("Error info:" + ex.Message);
        }

      sb.Clear();
      sb.Append(" if exists (select name from sys.procedures ");
      sb.Append(" where (name like '%sp_Datatype1Insert%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_Datatype1Insert  ");
      sb.Append(" end ");

        try
        {
            Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
        }

        catch (Exception ex)
        {
            Console.Write("Error info:" + ex.Message);
        }

      sb.Clear();
      sb.Append(" if exists (select name from sys.procedures ");
      sb.Append(" where (name like '%sp_Datatype1Update%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_Datatype1Update  ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);
      }
    }

    public void DatatypeInsert()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(" CREATE PROC sp_DatatypeInsert @sn int,@datatype varchar(50)  ");
      sb.Append(" AS ");

      sb.Append(" BEGIN ");
      sb.Append(" begin try  ");
      sb.Append(" 			begin transaction  ");
      // The new key is the current largest sn plus one, and the @sn argument is not used. With sn
      // values 100 and 101, the row gets 102. On an empty table, max(sn)+1 is NULL, so isnull
      // starts the numbering at 100.
      sb.Append(" declare @max_sn int ");
      sb.Append(" select @max_sn=max(sn)+1 from datatype ");
      sb.Append(" set @max_sn = isnull(@max_sn,100) ");
      // VALUES without a column list relies on the table's column order putting sn first and the
      // name second, with no other column needing a value.
      sb.Append(" INSERT INTO DATATYPE VALUES(@max_sn,@datatype) ");
      sb.Append("  ");
      sb.Append(" commit transaction ");
      sb.Append(" end try  ");
      // On any error, the message is re-raised at severity 16, which reaches the caller as an
      // error, and the open transaction is rolled back.
      sb.Append(" 	begin catch  ");
      sb.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
      sb.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
      sb.Append("     raiserror(@err_msg,16,1) ");
      sb.Append(" 	 ");
      sb.Append(" 	rollback transaction ");
      sb.Append(" 	 ");
      sb.Append(" end catch ");
      sb.Append(" END ");
        

        try
        {
            // Executing this text only creates the procedure; no row is inserted here. A name
            // clash or syntax error lands in the catch and is logged with status 0.
            Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            SharedModifyStructure.SharedModify.PostModifyLog("sp_DatatypeInsert", 1, "Success", "api/DatatypeInsert", 480);
        }

        catch (Exception ex)
        {
            Console.Write("Error info:" + ex.Message);

            SharedModifyStructure.SharedModify.PostModifyLog("sp_DatatypeInsert", 0, ex.Message, "api/DatatypeInsert", 480);

        }
    }

    public void DatatypeUpdate()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(" create proc sp_DatatypeUpdate @sn int,@datatype varchar(50)  ");
      sb.Append(" as ");
      sb.Append(" begin ");
      sb.Append(" begin try  ");
      sb.Append(" 			begin transaction  ");
      // Renames the row whose sn equals @sn. When no row matches, nothing changes and no error is
      // raised.
      sb.Append(" update datatype set datatype=@datatype where sn=@sn ");
      sb.Append("  ");
      sb.Append(" commit transaction ");
      sb.Append(" end try  ");
      sb.Append(" 	begin catch  ");
      sb.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
      sb.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
      sb.Append("     raiserror(@err_msg,16,1) ");
      sb.Append(" 	 ");
      sb.Append(" 	rollback transaction ");
      sb.Append(" 	 ");
      sb.Append(" end catch ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_DatatypeUpdate", 1, "Success", "api/DatatypeUpdate", 480);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_DatatypeUpdate", 0, ex.Message, "api/DatatypeUpdate", 480);

      }
    }


    public void Datatype1Insert()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(" CREATE proc sp_Datatype1Insert @sn int, @id int,@datatype varchar(50) ");
      sb.Append(" as ");
      sb.Append(" begin ");
      sb.Append(" begin try  ");
      sb.Append(" 			begin transaction  ");
      sb.Append(" declare @max_sn int ");
      // Uses the same key rule as sp_DatatypeInsert, but an empty datatype1 table starts at 101.
      // For example, existing keys 101 to 105 yield 106.
      sb.Append(" select @max_sn=max(sn)+1 from datatype1 ");
      sb.Append(" set @max_sn = isnull(@max_sn,101) ");
      // This insert names its columns, so the column order of datatype1 does not matter here.
      sb.Append(" insert into datatype1 (sn, id, datatype1) values (@max_sn, @id, @datatype)  ");
      sb.Append("  ");
      sb.Append(" commit transaction ");
      sb.Append(" end try  ");
      sb.Append(" 	begin catch  ");
      sb.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
      sb.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
      sb.Append("     raiserror(@err_msg,16,1) ");
      sb.Append(" 	 ");
      sb.Append(" 	rollback transaction ");
      sb.Append(" 	 ");
      sb.Append(" end catch ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_Datatype1Insert", 1, "Success", "api/Datatype1Insert", 480);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_Datatype1Insert", 0, ex.Message, "api/Datatype1Insert", 480);

      }
    }

    public void Datatype1Update()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(" create proc sp_Datatype1Update @sn int, @id int,@datatype varchar(50) ");
      sb.Append(" as ");
      sb.Append(" begin ");
      sb.Append(" begin try  ");
      sb.Append(" 			begin transaction  ");
      // Both the name and the id are overwritten, so a caller that only renames must pass the
      // existing id.
      sb.Append(" update datatype1 set datatype1=@datatype, id=@id where sn=@sn  ");
      sb.Append("  ");
      sb.Append(" commit transaction ");
      sb.Append(" end try  ");
      sb.Append(" 	begin catch  ");
      sb.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
      sb.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
      sb.Append("     raiserror(@err_msg,16,1) ");
      sb.Append(" 	 ");
      sb.Append(" 	rollback transaction ");
      sb.Append(" 	 ");
      sb.Append(" end catch ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_Datatype1Update", 1, "Success", "api/Datatype1Update", 480);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_Datatype1Update", 0, ex.Message, "api/Datatype1Update", 480);

      }
    }



  }
}
