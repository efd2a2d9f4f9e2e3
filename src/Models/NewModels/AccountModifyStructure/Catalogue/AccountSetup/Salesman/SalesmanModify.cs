/*
 * Recreates the stored procedures that add, rename and search salesmen in the SALESMAN table.
 * DropProc has to run before the three create methods, because CREATE PROCEDURE fails when the
 * name already exists, and that failure is caught and logged with status 0. Each create method
 * builds its own SQL text, runs it through DapperHelper.ExecuteSqlStatement, and reports success
 * or the exception message through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.Salesman {

    public class SalesmanModify {

        /// <summary>
        /// Drops sp_SALESMANInsert, sp_SALESMANUpdate and sp_SALESMANSelect, each behind an
        /// existence check and in its own try block. A failure on one is printed to the console and
        /// does not stop the others.
        /// </summary>
        public void DropProc() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_SALESMANInsert%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_SALESMANInsert   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }

            Sql.Clear();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_SALESMANUpdate%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_SALESMANUpdate   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }

            Sql.Clear();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_SALESMANSelect%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_SALESMANSelect   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }
        }

        /// <summary>
        /// Defines sp_SALESMANInsert, which adds a salesman under a newly generated code. The code
        /// lookup and the insert run inside a single transaction.
        /// </summary>
        public void SalesmanInsert() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append("    ");
            Sql.Append(" CREATE procedure [dbo].[sp_SALESMANInsert](   ");
            Sql.Append("  @SM_CODE int,   ");
            Sql.Append("  @SALESMAN varchar(25)   ");
            Sql.Append(" )   ");
            Sql.Append(" as   ");
            Sql.Append(" begin    ");
            Sql.Append("    begin try        ");
            Sql.Append("     begin transaction        ");
            Sql.Append("    ");
            // The new code is the highest existing SM_CODE plus one. For example, with codes 1 to
            // 4 the new salesman gets 5. On an empty table max is null, and isnull makes the first
            // code 1.
            Sql.Append(" declare @max_SM_CODE int   ");
            Sql.Append(" select @max_SM_CODE =  max(SM_CODE)+1 from SALESMAN   ");
            Sql.Append(" set @max_SM_CODE=isnull(@max_SM_CODE,1)   ");
            Sql.Append("    ");
            Sql.Append(" insert into SALESMAN (   ");
            Sql.Append("  SM_CODE ,   ");
            Sql.Append("  SALESMAN    ");
            Sql.Append(" )   ");
            Sql.Append("    ");
            Sql.Append(" values(   ");
            Sql.Append("  @max_SM_CODE ,   ");
            Sql.Append("  @SALESMAN    ");
            Sql.Append(" )   ");
            Sql.Append("  commit transaction       ");
            Sql.Append("  end try        ");
            // Any error is re-raised at severity 16 with its original message and the transaction
            // is rolled back.
            Sql.Append("   begin catch        ");
            Sql.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Sql.Append("      raiserror(@err_msg,16,1)       ");
            Sql.Append("          ");
            Sql.Append("   rollback transaction       ");
            Sql.Append("          ");
            Sql.Append("  end catch       ");
            Sql.Append(" end   ");
            Sql.Append("    ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_SALESMANInsert", 1, "Success", "api/Salesman", 469);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_SALESMANInsert", 0, Ex.Message, "api/Salesman", 469);
            }
        }

        /// <summary>
        /// Defines sp_SALESMANUpdate, which renames the salesman with the given code. It uses the
        /// same transaction and error handling as the insert procedure.
        /// </summary>
        public void SalesmanUpdate() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append("    ");
            Sql.Append(" CREATE procedure sp_SALESMANUpdate(   ");
            Sql.Append("    ");
            Sql.Append("  @SM_CODE int,   ");
            Sql.Append("  @SALESMAN varchar(25)   ");
            Sql.Append(" )   ");
            Sql.Append(" as   ");
            Sql.Append(" begin    ");
            Sql.Append("    begin try        ");
            Sql.Append("     begin transaction        ");
            Sql.Append("    ");
            // Only the name column changes. A code that matches no row updates nothing and raises
            // no error.
            Sql.Append(" update salesman    ");
            Sql.Append(" set salesman=@SALESMAN    ");
            Sql.Append(" where sm_code=@SM_CODE   ");
            Sql.Append("  commit transaction       ");
            Sql.Append("  end try        ");
            Sql.Append("   begin catch        ");
            Sql.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Sql.Append("      raiserror(@err_msg,16,1)       ");
            Sql.Append("          ");
            Sql.Append("   rollback transaction       ");
            Sql.Append("          ");
            Sql.Append("  end catch       ");
            Sql.Append(" end   ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_SALESMANUpdate", 1, "Success", "api/Salesman/Update", 469);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_SALESMANUpdate", 0, Ex.Message, "api/Salesman/Update", 469);
            }
        }

        /// <summary>
        /// Defines sp_SALESMANSelect, which returns all columns of the salesmen whose name contains
        /// the search text.
        /// </summary>
        public void SalesmanGet() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append("    ");
            Sql.Append(" CREATE procedure sp_SALESMANSelect @search varchar(50)   ");
            Sql.Append(" as   ");
            // The pattern wraps @search in wildcards, so it matches anywhere in the name. A null
            // @search makes the pattern null and returns no rows.
            Sql.Append(" select * from SALESMAN where salesman like '%'+@search+'%' ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_SALESMANSelect", 1, "Success", "api/SalesmanGet", 469);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_SALESMANSelect", 0, Ex.Message, "api/SalesmanGet", 469);
            }
        }
    }
}
