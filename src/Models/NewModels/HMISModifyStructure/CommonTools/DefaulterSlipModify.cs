/*
 * Sets up defaulter-slip storage in SQL Server by sending DDL through DapperHelper: a Defaulter
 * table plus stored procedures to insert a row, update its investigator columns and select rows by
 * hospid. DropProc must run before the three create methods whenever those procedures already
 * exist, because CREATE PROCEDURE fails on an existing name. TableCreate needs the member table
 * with a keyed hospid to exist first, because of the foreign key. Every method catches its own
 * exceptions and does not rethrow them. The create methods also record success (1) or failure (0,
 * with the message) through PostModifyLog, under the procedure name and an api route.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Transactions;
using System.Web;








namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.CommonTools
{
   public class DefaulterSlipModify
    {
        /// <summary>
        /// Drops each defaulter procedure when sys.procedures holds a name matching the LIKE
        /// pattern. Each batch has its own try, so a failure in one still lets the next run.
        /// </summary>
        public void DropProc()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("  if exists (select name from sys.procedures  ");
            sql.Append("  where (name like '%sp_DefaulterInfoInsert%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_DefaulterInfoInsert   ");
            sql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // The builder is not cleared, so this batch re-sends the first if-exists block ahead
            // of the new one. Later batches grow the same way, and the third batch holds all three
            // blocks.
            sql.Append("  if exists (select name from sys.procedures  ");
            sql.Append("  where (name like '%sp_DefaulterInfoUpdate%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_DefaulterInfoUpdate   ");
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
            sql.Append("  where (name like '%sp_DefaulterInfoGet%' )  ");
            sql.Append("  )  ");
            sql.Append("  begin  ");
            sql.Append("  drop proc sp_DefaulterInfoGet   ");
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
        /// Creates Defaulter with no primary key, so several rows can share one hospid. A non-null
        /// hospid must match an existing member.hospid. Running this when the table exists fails,
        /// and the error is written only to the console.
        /// </summary>
        public void TableCreate()
        {
            System.Text.StringBuilder table = new System.Text.StringBuilder();
            table.Append(" create table Defaulter( ");
            table.Append(" hospid int foreign key references member(hospid), ");
            table.Append(" ddate datetime, ");
            table.Append(" householder varchar(50), ");
            table.Append(" service_details varchar(100), ");
            table.Append(" service_date datetime , ");
            table.Append(" monitor varchar(50), ");
            table.Append(" monitor_post varchar(50), ");
            table.Append(" investigator varchar(50), ");
            table.Append(" investigator_post varchar(50), ");
            table.Append(" contacted_date datetime, ");
            table.Append(" reasons varchar(100), ");
            table.Append(" investigator_date datetime ");
            table.Append(" ); ");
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
        /// Creates sp_DefaulterInfoInsert, which takes one parameter per Defaulter column and
        /// inserts a single row. No parameter has a default, so callers must pass all twelve.
        /// </summary>
        public void DefaulterInfoInsert()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("    ");
            // CREATE PROCEDURE must be the first statement in its batch, which is why each
            // procedure goes through its own ExecuteSqlStatement call. The leading spaces do not
            // count as a statement.
            sql.Append(" CREATE PROCEDURE sp_DefaulterInfoInsert   ");
            sql.Append(" (   ");
            sql.Append("     @hospid INT,   ");
            sql.Append("     @ddate DATETIME,   ");
            sql.Append("     @householder VARCHAR(50),   ");
            sql.Append("     @service_details VARCHAR(100),   ");
            sql.Append("     @service_date DATETIME,   ");
            sql.Append("     @monitor VARCHAR(50),   ");
            sql.Append("     @monitor_post VARCHAR(50),   ");
            sql.Append("     @investigator VARCHAR(50),   ");
            sql.Append("     @investigator_post VARCHAR(50),   ");
            sql.Append("     @contacted_date DATETIME,   ");
            sql.Append("     @reasons VARCHAR(100),   ");
            sql.Append("     @investigator_date DATETIME   ");
            sql.Append(" )   ");
            sql.Append(" AS   ");
            sql.Append(" BEGIN   ");
            sql.Append("     INSERT INTO Defaulter   ");
            sql.Append("     (   ");
            sql.Append("         hospid,   ");
            sql.Append("         ddate,   ");
            sql.Append("         householder,   ");
            sql.Append("         service_details,   ");
            sql.Append("         service_date,   ");
            sql.Append("         monitor,   ");
            sql.Append("         monitor_post,   ");
            sql.Append("         investigator,   ");
            sql.Append("         investigator_post,   ");
            sql.Append("         contacted_date,   ");
            sql.Append("         reasons,   ");
            sql.Append("         investigator_date   ");
            sql.Append("     )   ");
            sql.Append("     VALUES   ");
            sql.Append("     (   ");
            sql.Append("         @hospid,   ");
            sql.Append("         @ddate,   ");
            sql.Append("         @householder,   ");
            sql.Append("         @service_details,   ");
            sql.Append("         @service_date,   ");
            sql.Append("         @monitor,   ");
            sql.Append("         @monitor_post,   ");
            sql.Append("         @investigator,   ");
            sql.Append("         @investigator_post,   ");
            sql.Append("         @contacted_date,   ");
            sql.Append("         @reasons,   ");
            sql.Append("         @investigator_date   ");
            sql.Append("     );   ");
            sql.Append(" END;   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                // Status 1 is logged only after the statement returns without an exception. The
                // catch below logs 0 with the SQL Server message, for example when the procedure
                // still exists because DropProc was not run first.
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DefaulterInfoInsert", 1, "Success", "api/HMIS/DefaulterInfoInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DefaulterInfoInsert", 0, ex.Message, "api/HMIS/DefaulterInfoInsert", 560);
            }
        }
        /// <summary>
        /// Creates sp_DefaulterInfoUpdate, which changes only the investigator follow-up columns.
        /// Householder, service and monitor fields keep their inserted values.
        /// </summary>
        public void DefaulterInfoUpdate()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("    ");
            sql.Append(" CREATE PROCEDURE sp_DefaulterInfoUpdate   ");
            sql.Append(" (   ");
            sql.Append("     @hospid INT,   ");
            // @investigator defaults to NULL, and ISNULL then keeps the stored value, so omitting
            // it leaves the investigator unchanged. The other four parameters have no default and
            // overwrite their columns, even with NULL.
            sql.Append("     @investigator VARCHAR(50) = NULL,   ");
            sql.Append("     @investigator_post VARCHAR(50),   ");
            sql.Append("     @contacted_date DATETIME,   ");
            sql.Append("     @reasons VARCHAR(100),   ");
            sql.Append("     @investigator_date DATETIME   ");
            sql.Append(" )   ");
            sql.Append(" AS   ");
            sql.Append(" BEGIN   ");
            sql.Append("    ");
            sql.Append("         UPDATE Defaulter   ");
            sql.Append("         SET   ");
            sql.Append("    ");
            sql.Append("             investigator = ISNULL(@investigator, investigator),   ");
            sql.Append("             investigator_post = @investigator_post,   ");
            sql.Append("             contacted_date = @contacted_date,   ");
            sql.Append("             reasons = @reasons,   ");
            sql.Append("             investigator_date = @investigator_date   ");
            // The filter is hospid alone and the table has no key, so every Defaulter row for that
            // hospid receives the same values. For example, two rows for hospid 7 are both
            // updated.
            sql.Append("         WHERE hospid = @hospid;   ");
            sql.Append("       ");
            sql.Append(" END;   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DefaulterInfoUpdate", 1, "Success", "api/HMIS/DefaulterInfoUpdate", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DefaulterInfoUpdate", 0, ex.Message, "api/HMIS/DefaulterInfoUpdate", 560);
            }
        }
        /// <summary>
        /// Creates sp_DefaulterInfoGet, which returns every Defaulter row for one hospid, or an
        /// empty result when there are none.
        /// </summary>
        public void DefaulterInfoGet()
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.Append("    ");
            sql.Append(" create proc sp_DefaulterInfoGet @hospid int   ");
            sql.Append(" as   ");
            sql.Append(" begin   ");
            sql.Append(" select * from Defaulter where hospid= @hospid   ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DefaulterInfoGet", 1, "Success", "api/HMIS/DefaulterInfoGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DefaulterInfoGet", 0, ex.Message, "api/HMIS/DefaulterInfoGet", 560);
            }
        }

    }
}
