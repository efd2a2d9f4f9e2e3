/*
 * Creates and removes SQL Server objects used when the database structure is modified, by sending
 * hand-built T-SQL through DapperHelper.ExecuteSqlStatement. DropProc removes three helper
 * procedures and the modifyStructureHistory table, and the other instance methods create tables,
 * stored procedures and a config row. Every statement runs in its own try block, so a failure is
 * written to the console and the next statement still runs. PostModifyLog writes one row per step
 * into modifyStructureHistory, so that table must exist before logging. No method returns a value,
 * so callers learn of failures only from console output.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure
{
    public class SharedModify
    {
        /// <summary>The webmenusys forms (form_id) that install logs name.</summary>
        public static class WebMenuForm
        {
            /// <summary>
            /// These ids are meant for the formid argument of PostModifyLog, so each one needs a
            /// matching webmenusys row to satisfy the foreign key on modifyStructureHistory.
            /// </summary>
            public const int SalesReturn = 704;
            public const int MaximumSales = 971;
        }

        public void DropProc()
        {
            StringBuilder query = new StringBuilder();
            // The existence check uses LIKE with wildcards, so it matches any procedure whose name
            // contains the text, but the drop names the exact procedure.
            query.Append("  if exists (select name from sys.procedures  ")
                .Append("  where (name like '%sp_GetNewCode%' )  ")
                .Append("  )  ")
                .Append("  begin  ")
                .Append("  drop proc sp_GetNewCode   ")
                .Append("  end  ");
			try
			{
			DapperHelper.ExecuteSqlStatement(query.ToString());
			}
			catch (Exception ex) { Console.Write(" Error info:"+ ex.Message); }
			  // The builder is cleared before it is reused, because otherwise the next script
			  // would be appended after the previous one and the whole text would run again.
			  query.Clear();
			  query.Append("  if exists (select name from sys.procedures  ")
		          .Append("  where (name like '%sp_GetNewBarcode%' )  ")
		          .Append("  )  ")
		          .Append("  begin  ")
		          .Append("  drop proc sp_GetNewBarcode   ")
		          .Append("  end  ");		  
			try
			{
			DapperHelper.ExecuteSqlStatement(query.ToString());
			}
			catch (Exception ex) { Console.Write(" Error info:"+ ex.Message); }
            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ")
                .Append("  where (name like '%sp_ErrorLogInsert%' )  ")
                .Append("  )  ")
                .Append("  begin  ")
                .Append("  drop proc sp_ErrorLogInsert        ")
                .Append("  end  ");
            // Each drop has its own try block, so a failed drop leaves the later drops and the
            // table drop still to run.
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            query.Clear();
            query.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES ")
                .Append("  WHERE TABLE_NAME = 'modifyStructureHistory')")
                .Append(" drop table  modifyStructureHistory ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

        }
        public void modifyStructureHistoryCreate()
        {
            StringBuilder query = new StringBuilder();
            // The foreign key needs webmenusys with a form_id key to exist first, or the CREATE
            // fails and only a console message follows. Running this a second time fails because
            // the table already exists.
            query.Append(" create  table modifyStructureHistory ")
              .Append(" (sn int identity(1,1), ")
              .Append(" ProcedureName varchar(50), ")
              .Append(" Status bit, ")
              .Append(" ddate datetime, ")
              .Append(" msg varchar(max), ")
              .Append(" api varchar(max), ")
              .Append(" form_id int foreign key references webmenusys(form_id) ")
              .Append(" ); ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        public void ErrorlogCreate()
        {
            StringBuilder query = new StringBuilder();
            // There is no existence check, so this CREATE fails once Error_log exists, and
            // DropProc does not remove this table.
            query.Append(" CREATE TABLE Error_log ( ")
              .Append("     id INT PRIMARY KEY IDENTITY, ")
              .Append("     status_code INT, ")
              .Append("     status_text VARCHAR(100), ")
              .Append("     url VARCHAR(255), ")
              .Append("     route_name VARCHAR(255), ")
              .Append("     message_error VARCHAR(255), ")
              .Append("     error TEXT, ")
              .Append("     ddate DATETIME ")
              .Append(" ); ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }

        public static void PostModifyLog(string procname, int status, string message, string api, int formid = 0)
        {
            try
            {
                // Single quotes in the message become hyphens, while procname and api have their
                // quotes doubled by EscapeLiteral. A null message throws here, and the exception
                // is caught and printed, so no row is written.
                string escapedMessage = message.Replace("'", "-"); // Replace single quotes
                // formid defaults to 0, and the insert fails on the foreign key unless webmenusys
                // has a row with that form_id. A null procname or api turns into an empty string
                // literal, because EscapeLiteral returns null and string concatenation treats null
                // as empty.
                DapperHelper.ExecuteSqlStatement("insert into modifyStructureHistory (ProcedureName,Status, ddate, msg ,api,form_id)  values ('" + EscapeLiteral(procname) + "', " + status + ", getdate(), '" + escapedMessage + "','" + EscapeLiteral(api) + "'," + formid + " ) ");
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }

        private static string EscapeLiteral(string value)
        {
            // Doubling each quote keeps it inside the SQL literal. For example, O'Neil becomes
            // O''Neil, which the server stores as O'Neil.
            return value == null ? null : value.Replace("'", "''");
        }

        public void MaxCode()
        {
            StringBuilder query = new StringBuilder();
            // The created procedure returns MAX(field)+1 from the given table, with both names
            // wrapped in brackets. On an empty table MAX is NULL, so newcode is NULL rather than
            // 1.
            query.Append(" CREATE PROCEDURE sp_GetNewCode ")
              .Append(" \u00A0 \u00A0 @TableName NVARCHAR(255), ")
              .Append(" \u00A0 \u00A0 @FieldName NVARCHAR(255) ")
              .Append(" AS ")
              .Append(" BEGIN ")
              .Append(" \u00A0 \u00A0 DECLARE @query NVARCHAR(MAX); ")
              .Append("  ")
              .Append(" \u00A0 \u00A0 SET @query = N'SELECT MAX([' + @FieldName + N']) + 1 AS newcode FROM [' + @TableName + N']'; ")
              .Append("  ")
              .Append(" \u00A0 \u00A0 EXEC sp_executesql  ")
              .Append(" @query; ")
              .Append(" END; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        public void BarCodeMax()
        {
            StringBuilder query = new StringBuilder();
            // Unlike sp_GetNewCode, both ISNULL calls make an empty table or NULL values count as
            // 0. For example, barcodes 5 and 12 give 13, and an empty table gives 1. The cast to
            // bigint means a value that is not numeric makes the query fail. The nolock hint reads
            // rows without waiting for locks.
            query.Append("  create PROCEDURE sp_GetNewBarcode\r\n \u00A0 \u00A0 @TableName NVARCHAR(255), \r\n \u00A0 \u00A0 @FieldName NVARCHAR(255) \r\n AS \r\n BEGIN \r\n \u00A0 \u00A0 DECLARE @query NVARCHAR(MAX); \r\n  \r\n \u00A0 \u00A0 SET @query = N'select isnull( max( cast( isnull( [' + @FieldName + N'],0)  as bigint)),0)+1 as newcode from [' + @TableName + N']  with (nolock)'; \r\n  \r\n \u00A0 \u00A0 EXEC sp_executesql  \r\n @query; \r\n END;  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        public void ErrorLogInsert()
        {
            StringBuilder query = new StringBuilder();
            // The insert runs inside its own transaction. If the insert fails, the catch block
            // raises the captured message at severity 16 and then rolls back, so the caller sees
            // the original error text.
            query.Append("  CREATE PROCEDURE sp_ErrorLogInsert     @status_code INT,     @status_text VARCHAR(100),     @url VARCHAR(255),     @route_name VARCHAR(255),     @message_error VARCHAR(255),     @error TEXT,     @ddate DATETIME AS BEGIN    ")
                .Append(" begin try    ")
                .Append("  begin transaction     INSERT INTO Error_log (status_code, status_text, url, route_name, message_error, error, ddate)     VALUES (@status_code, @status_text, @url, @route_name, @message_error, @error, @ddate);   commit transaction   ")
                .Append(" end try    ")
                .Append("  begin catch    ")
                .Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ")
                .Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ")
	            .Append("     raiserror(@err_msg,16,1)   ")
                .Append("  rollback transaction   ")
                .Append(" end catch END;  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        public void ConfigUpdate()
        {
            StringBuilder query = new StringBuilder();
            // The script copies the 'BANKA/C' row under the new item 'BANKAC' and gives it sn =
            // max(sn)+1. For example, if the highest sn is 40, the new row gets 41. If 'BANKA/C'
            // is missing, nothing is inserted.
            query.Append("  ")
                .Append(" if exists (select * from config where item= 'BANKAC') ")
                .Append(" begin ")
                .Append(" RAISERROR('Already exist', 16, 1) WITH NOWAIT; ")
                .Append(" end  ")
                .Append(" else  ")
                .Append(" begin ")
                .Append(" declare @max_sn int  ")
                .Append(" select @max_sn =max(sn)+1 from config ")
                .Append(" insert into config (sn,item,value,description,edited) ")
                .Append(" select @max_sn,'BANKAC',value,description,edited from config where item ='BANKA/C' ")
                .Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        public void ShowColumns()
        {
            StringBuilder query = new StringBuilder();
            // The created procedure describes the first result set of the named procedure and
            // returns one row per column: 'public', a type, the column name and '{get; set;}'.
            // Together these read as C# property declarations. Types containing char map to
            // string, numeric maps to float, bit maps to bool, and any other type keeps its SQL
            // name. An unknown procedure name raises an error before any description runs.
            query.Append("  \t\t\t\t\t\tCREATE PROCEDURE show_cols_model\r\n\t\t\t\t\t\t\t@ProcedureName NVARCHAR(128)\r\n\t\t\t\t\t\tAS\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tSET NOCOUNT ON;\r\n\r\n\t\t\t\t\t\t\tDECLARE @SQL NVARCHAR(MAX);\r\n\t\t\t\t\t\t\tDECLARE @ProcID INT;\r\n\r\n\t\t\t\t\t\t\tSELECT @ProcID = OBJECT_ID(@ProcedureName);\r\n\r\n\t\t\t\t\t\t\tIF @ProcID IS NULL\r\n\t\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\t\tRAISERROR('The specified stored procedure does not exist.', 16, 1);\r\n\t\t\t\t\t\t\t\tRETURN;\r\n\t\t\t\t\t\t\tEND\r\n\r\n\r\n\t\t\t\t\t\t\tSET @SQL = N'\r\n\t\t\t\t\t\t\tSELECT ''public'', \r\n\t\t\t\t\t\t\t\t   CASE \r\n\t\t\t\t\t\t\t\t\t   WHEN system_type_name LIKE ''%char%'' THEN ''string''\r\n\t\t\t\t\t\t\t\t\t   WHEN system_type_name LIKE ''%numeric%'' THEN ''float''\r\n\t\t\t\t\t\t\t\t\t   WHEN system_type_name LIKE ''%bit%'' THEN ''bool''\r\n\t\t\t\t\t\t\t\t\t   ELSE system_type_name \r\n\t\t\t\t\t\t\t\t   END AS data_type, \r\n\t\t\t\t\t\t\t\t   name, \r\n\t\t\t\t\t\t\t\t   ''{get; set;}''\r\n\t\t\t\t\t\t\tFROM sys.dm_exec_describe_first_result_set_for_object(\r\n\t\t\t\t\t\t\t\tOBJECT_ID(@ProcName), \r\n\t\t\t\t\t\t\t\tNULL\r\n\t\t\t\t\t\t\t);';\r\n\r\n\r\n\t\t\t\t\t\t\tEXEC sp_executesql @SQL, N'@ProcName NVARCHAR(128)', @ProcName = @ProcedureName;\r\n\t\t\t\t\t\tEND;\r\n ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
    }

}
