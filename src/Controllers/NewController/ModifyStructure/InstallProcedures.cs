using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure
{
    /// <summary>
    /// Runs the statements of the install classes (the *Modify classes): each statement in a
    /// call of its own, as SQL Server wants CREATE PROCEDURE alone in its batch, and a failure
    /// written to the console so that the next statement still runs.
    /// </summary>
    public static class InstallProcedures
    {
        /// <summary>Drops each procedure that exists, so that its create can run again.</summary>
        public static void Drop(params string[] procedures)
        {
            foreach (string procedure in procedures)
            {
                Execute(" if exists (select name from sys.procedures where name = '" + procedure + "') drop proc " + procedure + " ");
            }
        }

        /// <summary>Runs a statement that changes a table; a failure (the column is already there) is only written out.</summary>
        public static void Execute(string sql)
        {
            try
            {
                DapperHelper.ExecuteSqlStatement(sql, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// A procedure body whose statements run in one transaction: when one fails, the
        /// transaction is rolled back and its error raised again to the caller.
        /// </summary>
        public static string InTransaction(string statements)
        {
            return @"
 begin
 begin try
 begin transaction" + statements + @"
 commit transaction
 end try
 begin catch
 declare @err_msg varchar(max) = ERROR_MESSAGE()
 rollback transaction
 raiserror(@err_msg,16,1)
 end catch
 end ";
        }

        /// <summary>Creates a procedure and records the outcome in modifyStructureHistory under the form's id.</summary>
        public static void Create(string procedure, string sql, int formid)
        {
            Create(procedure, new StringBuilder(sql), "", formid);
        }

        /// <summary>
        /// Creates a procedure and records the outcome in modifyStructureHistory under the route
        /// that calls it and the form's id.
        /// </summary>
        public static void Create(string procedure, StringBuilder sql, string api, int formid)
        {
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null);
                SharedModify.PostModifyLog(procedure, 1, "Success", api, formid);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog(procedure, 0, ex.Message, api, formid);
            }
        }

        /// <summary>Creates a work table when it does not exist yet; an existing table keeps its rows.</summary>
        public static void CreateTable(string table, string columns)
        {
            Execute(" if not exists (select table_name from information_schema.tables where table_name = '" + table + "') create table " + table + " ( " + columns + " ) ");
        }
    }
}
