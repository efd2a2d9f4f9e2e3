/*
 * Sets up storage for referral slips and referral return slips: two tables and four stored
 * procedures, an insert and a select-by-hospid for each table, each created by sending DDL through
 * DapperHelper. DropProc clears existing procedures first, because CREATE PROCEDURE fails on an
 * existing name. TableCreate needs member(hospid) to exist, because both tables reference it. The
 * two insert procedures wrap their single INSERT in a transaction and re-raise errors to the
 * caller. Every method catches its own exceptions, and procedure creation is logged as success or
 * failure through PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Transactions;
using System.Web;








namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.CommonTools
{
   public class ReferalorTransferSlipModify
    {
        /// <summary>
        /// Drops up to four procedures, one try per batch, so a failure does not stop the rest.
        /// </summary>
        public void DropProc()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("  if exists (select name from sys.procedures  ");
            sql.Append("  where (name like '%sp_ReferSlipInsert%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_ReferSlipInsert   ");
            sql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // The builder is never cleared, so each batch carries all earlier if-exists blocks
            // plus its own; the fourth batch re-checks all four names.
            sql.Append("  if exists (select name from sys.procedures  ");
            sql.Append("  where (name like '%sp_ReferSlipGet%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_ReferSlipGet   ");
            sql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sql.Append("  if exists (select name from sys.procedures  ");
            sql.Append("  where (name like '%sp_ReferReturnSlipInsert%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_ReferReturnSlipInsert   ");
            sql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sql.Append("  if exists (select name from sys.procedures  ");
            sql.Append("  where (name like '%sp_ReferReturnSlipGet%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_ReferReturnSlipGet   ");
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
        /// Both tables are created in one batch, and neither has a primary key, so several slips
        /// per hospid are allowed. Vital signs such as bp, pulse and weight_kg are stored as
        /// varchar(10) text, not numbers.
        /// </summary>
        public void TableCreate()
        {
            System.Text.StringBuilder table = new System.Text.StringBuilder();
            table.Append(" create table ReferSlip");
            table.Append(" (");
            // A non-null hospid must match a member.hospid; NULL is still accepted because the
            // column allows nulls.
            table.Append(" hospid int foreign key references member(hospid),");
            table.Append(" ddate datetime,");
            table.Append(" service_detail varchar(100),");
            table.Append(" contact_date datetime,");
            table.Append(" bp varchar(10),");
            table.Append(" pulse varchar(10),");
            table.Append(" temp varchar(10),");
            table.Append(" resp varchar(10),");
            table.Append(" weight_kg varchar(10),");
            table.Append(" height varchar(10),");
            table.Append(" muac varchar(10),");
            table.Append(" edema varchar(10),");
            table.Append(" treatment_process varchar(100),");
            table.Append(" medicine varchar(100),");
            table.Append(" others_test varchar(100),");
            table.Append(" refer_reason varchar(100),");
            table.Append(" remarks varchar(100),");
            table.Append(" tb_type varchar(50),");
            table.Append(" reg_classification varchar(50),");
            table.Append(" sample_date datetime,");
            table.Append(" labno varchar(20),");
            table.Append(" result varchar(200),");
            table.Append(" others_result varchar(200),");
            table.Append(" referred_org varchar(50),");
            table.Append(" referer varchar(50),");
            table.Append(" designation varchar(20)");
            table.Append(" );");
            table.Append(" ");
            table.Append(" ");
            // ReferReturnSlip also references member(hospid), so a return slip needs an existing
            // member but not an existing ReferSlip row.
            table.Append(" create table ReferReturnSlip");
            table.Append(" (");
            table.Append(" hospid int foreign key references member(hospid),");
            table.Append(" ddate datetime,");
            table.Append(" referred_by  varchar(50),");
            table.Append(" contact_date datetime,");
            table.Append(" service_detail varchar(100),");
            table.Append(" personnel_name varchar(50),");
            table.Append(" designation varchar(20),");
            table.Append(" );");
            table.Append(" ");
            try
            {
                // If either table already exists the batch reports an error, and that error
                // reaches only the console.
                DapperHelper.ExecuteSqlStatement(table.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

        }


        /// <summary>
        /// Creates sp_ReferSlipInsert with one parameter for each of the 26 ReferSlip columns, in
        /// table order.
        /// </summary>
        public void ReferSlipInsert()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("   ");
            // No parameter has a default, so a call that omits any of them fails before inserting.
            sql.Append(" create PROCEDURE  sp_ReferSlipInsert  @hospid INT, @ddate DATETIME, @service_detail VARCHAR(100), @contact_date DATETIME, @bp VARCHAR(10), @pulse VARCHAR(10),   ");
            sql.Append(" @temp VARCHAR(10), @resp VARCHAR(10), @weight_kg VARCHAR(10), @height VARCHAR(10), @muac VARCHAR(10), @edema VARCHAR(10), @treatment_process VARCHAR(100),   ");
            sql.Append(" @medicine VARCHAR(100), @others_test VARCHAR(100), @refer_reason VARCHAR(100), @remarks VARCHAR(100), @tb_type VARCHAR(50), @reg_classification VARCHAR(50),   ");
            sql.Append(" @sample_date DATETIME, @labno VARCHAR(20), @result VARCHAR(200), @others_result VARCHAR(200), @referred_org VARCHAR(50), @referer VARCHAR(50),   ");
            sql.Append(" @designation VARCHAR(20)   ");
            sql.Append(" AS   ");
            sql.Append(" BEGIN   ");
            sql.Append(" begin try   ");
            sql.Append("    begin transaction   ");
            // The column list and the VALUES list are matched by position. Adding a column
            // therefore means editing the table, the parameter list and both lists here.
            sql.Append(" INSERT INTO ReferSlip ( hospid, ddate, service_detail, contact_date, bp, pulse, temp, resp, weight_kg, height, muac, edema, treatment_process,   ");
            sql.Append(" medicine, others_test, refer_reason, remarks, tb_type, reg_classification, sample_date, labno, result, others_result, referred_org, referer, designation )   ");
            sql.Append(" VALUES ( @hospid, @ddate, @service_detail, @contact_date, @bp, @pulse, @temp, @resp, @weight_kg, @height, @muac, @edema, @treatment_process,   ");
            sql.Append(" @medicine, @others_test, @refer_reason, @remarks, @tb_type, @reg_classification, @sample_date, @labno, @result, @others_result, @referred_org,   ");
            sql.Append(" @referer, @designation )  ");
            sql.Append(" commit transaction  ");
            sql.Append(" end try   ");
            // The catch re-raises the error message at severity 16 so the caller sees the failure,
            // then rolls back the open transaction.
            sql.Append("  begin catch   ");
            sql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            sql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            sql.Append("     raiserror(@err_msg,16,1)  ");
            sql.Append("    ");
            sql.Append("  rollback transaction  ");
            sql.Append("    ");
            sql.Append(" end catch  ");
            sql.Append(" END;   ");
            sql.Append("   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                // Success is logged only after creation returns. A failure, such as the name still
                // existing, is logged with status 0 and the SQL Server message.
                SharedModifyStructure.SharedModify.PostModifyLog("sp_ReferSlipInsert", 1, "Success", "api/HMIS/ReferSlipInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_ReferSlipInsert", 0, ex.Message, "api/HMIS/ReferSlipInsert", 560);
            }
        }
        /// <summary>
        /// Creates sp_ReferSlipGet, which returns all ReferSlip rows for one hospid, or none.
        /// </summary>
        public void ReferSlipGet()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("   ");
            sql.Append(" create proc sp_ReferSlipGet @hospid int  ");
            sql.Append(" as  ");
            sql.Append(" begin  ");
            sql.Append(" select * from ReferSlip where hospid=@hospid  ");
            sql.Append(" end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_ReferSlipGet", 1, "Success", "api/HMIS/ReferSlipGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_ReferSlipGet", 0, ex.Message, "api/HMIS/ReferSlipGet", 560);
            }
        }
        /// <summary>
        /// Creates sp_ReferReturnSlipInsert with seven required parameters, one per ReferReturnSlip
        /// column. It uses the same transaction and severity-16 re-raise as sp_ReferSlipInsert.
        /// </summary>
        public void ReferReturnSlipInsert()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("   ");
            sql.Append(" CREATE PROCEDURE sp_ReferReturnSlipInsert  @hospid INT, @ddate DATETIME, @referred_by VARCHAR(50), @contact_date DATETIME, @service_detail VARCHAR(100),   ");
            sql.Append(" @personnel_name VARCHAR(50), @designation VARCHAR(20)   ");
            sql.Append(" AS   ");
            sql.Append(" BEGIN   ");
            sql.Append(" begin try   ");
            sql.Append("    begin transaction   ");
            // As in the referral insert, the column and value lists must stay in the same order.
            sql.Append(" INSERT INTO ReferReturnSlip ( hospid, ddate, referred_by, contact_date, service_detail, personnel_name, designation ) VALUES  ");
            sql.Append(" ( @hospid, @ddate, @referred_by, @contact_date, @service_detail, @personnel_name, @designation )  ");
            sql.Append(" commit transaction  ");
            sql.Append(" end try   ");
            sql.Append("  begin catch   ");
            sql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            sql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            sql.Append("     raiserror(@err_msg,16,1)  ");
            sql.Append("    ");
            sql.Append("  rollback transaction  ");
            sql.Append("    ");
            sql.Append(" end catch  ");
            sql.Append(" END;   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_ReferReturnSlipInsert", 1, "Success", "api/HMIS/ReferReturnSlipInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_ReferReturnSlipInsert", 0, ex.Message, "api/HMIS/ReferReturnSlipInsert", 560);
            }
        }
        /// <summary>
        /// Creates sp_ReferReturnSlipGet, which returns every return slip for one hospid, or an
        /// empty result.
        /// </summary>
        public void ReferReturnSlipGet()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("   ");
            sql.Append(" create proc sp_ReferReturnSlipGet @hospid int  ");
            sql.Append(" as  ");
            sql.Append(" begin  ");
            sql.Append(" select * from ReferReturnSlip where hospid=@hospid  ");
            sql.Append(" end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_ReferReturnSlipGet", 1, "Success", "api/HMIS/ReferReturnSlipGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_ReferReturnSlipGet", 0, ex.Message, "api/HMIS/ReferReturnSlipGet", 560);
            }
        }
    }
}
