/*
 * Sets up health service card storage: a HealthServiceCard table and two stored procedures, one
 * that inserts a card row and one that lists rows by hospid, each created by sending DDL through
 * DapperHelper. DropProc must run before HealthCardInsert and HealthCardGet when those procedures
 * already exist, because CREATE PROCEDURE fails on an existing name. Unlike the referral and
 * defaulter tables, hospid here has no foreign key, so rows need not match a member. Each method
 * catches its own exceptions, and procedure creation is logged as success or failure through
 * PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Transactions;
using System.Web;








namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.CommonTools
{
   public class HealthServiceCardModify
    {
        /// <summary>
        /// Each drop runs in its own try, so the second is attempted even if the first fails.
        /// </summary>
        public void DropProc()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("  if exists (select name from sys.procedures  ");
            sql.Append("  where (name like '%sp_HealthServiceCardInsert%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_HealthServiceCardInsert   ");
            sql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // The builder still holds the first block, so this batch repeats the
            // sp_HealthServiceCardInsert check before dropping sp_HealthServiceCardGet.
            sql.Append("  if exists (select name from sys.procedures  ");
            sql.Append("  where (name like '%sp_HealthServiceCardGet%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_HealthServiceCardGet   ");
            sql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

        }
        /// <summary>
        /// Creates HealthServiceCard with no key or constraints, so duplicate rows are accepted.
        /// complain and treatment are varchar(max), so their text length is not capped by the
        /// column.
        /// </summary>
        public void TableCreate()
        {
            System.Text.StringBuilder table = new System.Text.StringBuilder();
            table.Append(" create  table HealthServiceCard ");
            table.Append(" ( ");
            table.Append(" hospid int, ");
            table.Append(" ddate datetime, ");
            table.Append(" opd_reg_no int, ");
            table.Append(" complain varchar(max), ");
            table.Append(" treatment varchar(max), ");
            table.Append("  ");
            table.Append(" ); " );
            try
            {
                DapperHelper.ExecuteSqlStatement(table.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

        }
        /// <summary>
        /// Creates sp_HealthServiceCardInsert, which inserts one row inside an explicit
        /// transaction. All five parameters are required.
        /// </summary>
        public void HealthCardInsert()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("    ");
            sql.Append(" create  proc  sp_HealthServiceCardInsert @hospid int, @ddate datetime,   ");
            sql.Append(" @opd_reg_no int,   ");
            sql.Append(" @complain varchar(max),   ");
            sql.Append(" @treatment varchar(max)   ");
            sql.Append(" as   ");
            sql.Append(" begin   ");
            sql.Append(" begin try    ");
            sql.Append("    begin transaction    ");
            // hospid is not checked against member here, so any int is stored.
            sql.Append(" insert into HealthServiceCard(hospid,ddate,opd_reg_no,complain,treatment) values(@hospid ,@ddate,@opd_reg_no ,@complain,@treatment)   ");
            sql.Append("  commit transaction   ");
            sql.Append(" end try    ");
            // On any insert error the catch re-raises the original message at severity 16, so the
            // caller sees a SQL error, and then rolls back. A severity-16 RAISERROR does not end
            // the catch block, so the rollback still runs.
            sql.Append("  begin catch    ");
            sql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sql.Append("     raiserror(@err_msg,16,1)   ");
            sql.Append("     ");
            sql.Append("  rollback transaction   ");
            sql.Append("     ");
            sql.Append(" end catch   ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_HealthServiceCardInsert", 1, "Success", "api/HMIS/HealthCardInsert", 560);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_HealthServiceCardInsert", 0, ex.Message, "api/HMIS/HealthCardInsert", 560);
            }
        }
        /// <summary>
        /// Creates sp_HealthServiceCardGet, which returns every card row for one hospid. Its log
        /// entries use the HealthCardSelectByHospid route rather than the procedure's own name.
        /// </summary>
        public void HealthCardGet()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("    ");
            sql.Append(" create proc sp_HealthServiceCardGet @hospid int   ");
            sql.Append(" as   ");
            sql.Append(" begin   ");
            sql.Append(" select * from HealthServiceCard where hospid=@hospid   ");
            sql.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_HealthServiceCardGet", 1, "Success", "api/HMIS/HealthCardSelectByHospid", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_HealthServiceCardGet", 0, ex.Message, "api/HMIS/HealthCardSelectByHospid", 560);
            }
        }
    }
}
