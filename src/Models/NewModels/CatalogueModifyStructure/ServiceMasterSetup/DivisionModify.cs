/*
 * Creates the SQL Server stored procedures for divisions: a name search over DIVISION, an insert,
 * an update and a report of the service groups in one division. DropProc removes all four and must
 * run before the create methods, because each one issues a plain CREATE that fails if the
 * procedure exists. Each create method builds the batch in a StringBuilder, runs it through
 * DapperHelper.ExecuteSqlStatement and logs the result with SharedModify.PostModifyLog: flag 1
 * with "Success", or flag 0 with the exception message. Exceptions from the SQL execution are
 * caught, printed and logged rather than thrown.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Text;
 

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    public class DivisionModify
    {
        #region Drop Procedure

        /// <summary>
        /// Runs four independent drop batches that share one builder, cleared between them. Each
        /// batch has its own catch, so a failed drop doesn't stop the rest, and nothing is logged
        /// from here.
        /// </summary>
        public void DropProc()
        {
            StringBuilder strSql = new StringBuilder();
            // Checking sys.procedures with IF EXISTS makes the drop do nothing, without an error,
            // on a database that never had the procedure.
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_divisionSelect%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_divisionSelect  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_DivisionInsert%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_DivisionInsert  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_DivisionUpdate%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_DivisionUpdate  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_DivisionReport%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_DivisionReport  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
        }


        #endregion


        #region DivisionGet
        /// <summary>
        /// Creates sp_divisionSelect, a name search over DIVISION ordered by groupname. The % on
        /// both sides matches the search text anywhere in the name. With no BEGIN/END, the body
        /// runs to the end of the batch.
        /// </summary>
        public void DivisionGet()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" CREATE PROCEDURE sp_divisionSelect @search varchar(50)");
            strSql.Append(" as ");
            strSql.Append(" SELECT * fROM DIVISION where groupname like '%'+@search+'%' order by groupname ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_divisionSelect", 1, "Success", "api/Division/Select", 281);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_divisionSelect", 0, ex.Message, "api/Division/Select", 281);
            }

        }
        #endregion

        #region Insert
        /// <summary>
        /// Creates sp_DivisionInsert, which adds one division with the given name, status and three
        /// bit flags.
        /// </summary>
        public void DivisionInsert()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" CREATE procedure sp_DivisionInsert( ");
            strSql.Append(" \t@dp_id int, ");
            strSql.Append(" \t@groupname varchar(50), ");
            strSql.Append(" \t@status varchar(10) , ");
            strSql.Append(" \t@detail bit , ");
            strSql.Append(" \t@lab bit , ");
            strSql.Append(" \t@service bit ");
            strSql.Append(" \t) ");
            strSql.Append(" as ");
            strSql.Append(" begin ");
            strSql.Append("  begin try  ");
            strSql.Append(" begin transaction  ");
            strSql.Append(" declare @max_dp_id int ");
            // The new dp_id is the highest existing one plus one, computed inside the transaction.
            // On an empty table MAX is NULL, so ISNULL starts numbering at 101. If the highest
            // dp_id is 107, the new row gets 108.
            strSql.Append(" select @max_dp_id =  max(dp_id)+1 from division ");
            strSql.Append(" set @max_dp_id=isnull(@max_dp_id,101) ");
            strSql.Append(" insert into division (dp_id, groupname, status, detail, lab, service)  ");
            strSql.Append(" values (@max_dp_id, @groupname, @status, @detail, @lab, @service) ");
            strSql.Append(" commit transaction ");
            strSql.Append(" end try  ");
            // On any error the catch re-raises the original message at severity 16, so the
            // caller's execute fails, and then rolls back the transaction.
            strSql.Append(" begin catch  ");
            strSql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strSql.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            strSql.Append(" raiserror(@err_msg,16,1) ");
            strSql.Append(" rollback transaction ");
            strSql.Append(" end catch ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_DivisionInsert", 1, "Success", "api/Division", 281);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_DivisionInsert", 0, ex.Message, "api/Division", 281);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Creates sp_DivisionUpdate, which overwrites the name, status and three flags of the
        /// division keyed by dp_id. The key itself is never changed, and an unknown dp_id updates
        /// no rows without raising an error.
        /// </summary>
        public void DivisionUpdate()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" create procedure sp_DivisionUpdate( ");
            strSql.Append(" @dp_id int, ");
            strSql.Append(" @groupname varchar(50), ");
            strSql.Append(" @status varchar(10) , ");
            strSql.Append(" @detail bit , ");
            strSql.Append(" @lab bit , ");
            strSql.Append(" @service bit ");
            strSql.Append(" ) ");
            strSql.Append(" as ");
            strSql.Append(" begin  ");
            strSql.Append("  begin try  ");
            strSql.Append(" begin transaction  ");
            strSql.Append(" update division set  ");
            strSql.Append(" groupname = @groupname, ");
            strSql.Append(" status = @status, ");
            strSql.Append(" detail = @detail, ");
            strSql.Append(" lab=@lab, ");
            strSql.Append(" service = @service ");
            strSql.Append(" where  ");
            strSql.Append(" dp_id=@dp_id ");
            strSql.Append(" commit transaction ");
            strSql.Append(" end try  ");
            strSql.Append(" begin catch  ");
            strSql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strSql.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            strSql.Append(" raiserror(@err_msg,16,1) ");
            strSql.Append(" rollback transaction ");
            strSql.Append(" end catch ");
            strSql.Append(" end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_DivisionUpdate", 1, "Success", "api/Division/Update", 281);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_DivisionUpdate", 0, ex.Message, "api/Division/Update", 281);
            }
        }
        #endregion
        #region Report
        /// <summary>
        /// Creates sp_DivisionReport, which lists the service groups whose dp_id matches the given
        /// division, each with account descriptions looked up from ac_code.
        /// </summary>
        public void DivisionReport()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" create procedure sp_DivisionReport @dp_id int ");
            strSql.Append(" as ");
            strSql.Append(" begin ");
            // Each of the three joins reads ac_code by a different code column of the group:
            // ac_code, tech_code and disc_code. The results are returned as particular, technical
            // and discount. Left joins keep a group whose code has no ac_code row, with NULL in
            // that column.
            strSql.Append(" select a.*,b.particular, c.particular as technical, d.particular as discount  ");
            strSql.Append(" from servgroup a  ");
            strSql.Append(" left join ac_code b  ");
            strSql.Append(" on a.ac_code=b.ac_code  ");
            strSql.Append(" left join ac_code c on a.tech_code=c.ac_code  ");
            strSql.Append(" left join ac_code d on a.disc_code=d.ac_code  ");
            strSql.Append(" where a.dp_id=@dp_id ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_DivisionReport", 1, "Success", "api/Division/Report", 281);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_DivisionReport", 0, ex.Message, "api/Division/Report", 281);
            }
        }

        #endregion
    }
}
