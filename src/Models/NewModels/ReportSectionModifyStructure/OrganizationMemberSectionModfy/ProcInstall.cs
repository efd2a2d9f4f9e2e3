using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// The install steps the page classes of this folder share: drop their procedures, create one
    /// procedure and log the outcome with SharedModify.PostModifyLog, and run table or column
    /// changes. Failures never stop the install; they reach the console (and the log, for a create).
    /// </summary>
    internal static class ProcInstall
    {
        /// <summary>
        /// Drops each named procedure that exists, in one batch. A drop that fails is a statement
        /// error, so the drops after it still run.
        /// </summary>
        public static void Drop(params string[] procs)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string proc in procs)
            {
                sb.Append(" if exists (select name from sys.procedures ");
                sb.Append(" where (name like '%" + proc + "%' ) ");
                sb.Append(" ) ");
                sb.Append(" begin ");
                sb.Append(" drop proc " + proc + "  ");
                sb.Append(" end ");
            }
            Run(sb.ToString());
        }

        /// <summary>
        /// Runs a batch whose failure is only written to the console, such as a table or column
        /// that already exists.
        /// </summary>
        public static void Run(string sql)
        {
            try
            {
                DapperHelper.ExecuteSqlStatement(sql);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Runs one CREATE PROCEDURE text and logs it under the route that calls the procedure and
        /// the page's webmenusys form_id: 1 with "Success", or 0 with the error message.
        /// </summary>
        public static void Create(string procname, StringBuilder sql, string route, int formid)
        {
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog(procname, 1, "Success", route, formid);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog(procname, 0, ex.Message, route, formid);
            }
        }

        /// <summary>
        /// Wraps a procedure's statements in the transaction block of the neighbouring write
        /// procedures: any error rolls all of them back and is raised again with its own message.
        /// </summary>
        public static string InTransaction(string statements)
        {
            return @" 	begin try  
 			begin transaction 
" + statements + @" 
  commit transaction 
 	 end try  
 	begin catch  
 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) 
 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  
     raiserror(@err_msg,16,1) 
 	rollback transaction 
 end catch ";
        }
    }
}
