/*
 * Creates three stored procedures for dose setup. The first lists the detail rows for a dose
 * header, the second inserts or renames a header in drug_doses depending on a mode string, and the
 * third replaces a detail row in drug_doses_detail. DropProc should run first so the CREATE
 * statements do not fail on procedures that already exist. Each create method then sends its text
 * through DapperHelper.ExecuteSqlStatement and records success, or the error message, with
 * SharedModify.PostModifyLog. The methods share no state and can be called in any order after the
 * drops.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    public class DosesSetupModify
    {
        /// <summary>
        /// Each drop is its own batch inside its own try block, so one failure does not skip the
        /// others; errors go only to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_Drug_Doses_DetailSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_Drug_Doses_DetailSelect   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_drug_dosesinsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_drug_dosesinsert   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_drug_doses_detailInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_drug_doses_detailInsert   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }
        public void DrugDosesDetail()
        {
            StringBuilder sb = new StringBuilder();
            // The procedure has no BEGIN/END, so its body runs to the end of the batch, which here
            // is just the single SELECT.
            sb.Append(" CREATE procedure [dbo].[sp_Drug_Doses_DetailSelect] @sn int    ");
            sb.Append("  as    ");
            // Rows come back ordered by serial, so the serial column fixes the display order of a
            // dose's detail lines.
            sb.Append("  select * from drug_doses_detail where sn=@sn order by serial    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_Drug_Doses_DetailSelect", 1, "Success", "api/DrugDosesDetail", 1023);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_Drug_Doses_DetailSelect", 0, ex.Message, "api/DrugDosesDetail", 1023);
            }
        }
        public void DrugDosesInsertUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  CREATE procedure sp_drug_dosesinsert @mode varchar(10),@sn int, @doses_name varchar(50)      ");
            sb.Append("  as     ");
            sb.Append("  begin try         ");
            sb.Append("               begin transaction    ");
            // With @mode 'Insert' only doses_name is written; with 'Edit' the name on the row with
            // that sn is replaced. Any other mode value opens and commits the transaction without
            // changing anything.
            sb.Append("  if @mode='Insert'      ");
            sb.Append("  begin      ");
            sb.Append("  insert into drug_doses (doses_name) values (@doses_name)      ");

            sb.Append("  end      ");
            sb.Append("  if @mode='Edit'      ");
            sb.Append("  begin      ");
            sb.Append("  update drug_doses set doses_name=@doses_name where sn=@sn     ");
            sb.Append("        ");
            sb.Append(" end   ");
            sb.Append(" commit transaction         ");
            sb.Append("    end try         ");
            // Errors are re-raised at severity 16 with the original message, and the transaction
            // is then rolled back.
            sb.Append("    begin catch         ");
            sb.Append("    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            sb.Append("    select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            sb.Append("    raiserror(@err_msg,16,1)         ");
            sb.Append("    rollback transaction         ");
            sb.Append("    end catch    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_drug_dosesinsert", 1, "Success", "api/DrugDoses", 1023);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drug_dosesinsert", 0, ex.Message, "api/DrugDoses", 1023);
            }
        }
        /// <summary>
        /// Creates sp_drug_doses_detailInsert, which writes a detail line by deleting any row with
        /// the given ID and inserting a fresh one in the same transaction.
        /// </summary>
        public void DrugDosesDetailInsertUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_drug_doses_detailInsert @sn int, @serial int,      ");
            sb.Append("  @detail_english varchar(100), @detail_nepali varchar (100), @dose_times int, @ID INT      ");
            sb.Append("  as    ");
            sb.Append("  begin try         ");
            sb.Append("               begin transaction    ");
            // The delete and insert together act as a replace: with @ID 12 the old row 12 is
            // removed and a new row with the passed values is added, and if no row has that ID the
            // call is a plain insert. The new row's ID is not taken from @ID.
            sb.Append("  DELETE FROM drug_doses_detail WHERE ID=@ID      ");
            sb.Append("  insert into drug_doses_detail (sn, serial, detail_english, detail_nepali, dose_times ) values (@sn, @serial, @detail_english, @detail_nepali, @dose_times)      ");
            sb.Append("  commit transaction         ");
            sb.Append("    end try         ");
            sb.Append("    begin catch         ");
            sb.Append("    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            sb.Append("    select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            sb.Append("    raiserror(@err_msg,16,1)         ");
            sb.Append("    rollback transaction         ");
            // A failure in either statement rolls back both, so a replace never leaves the old row
            // deleted without its successor.
            sb.Append("    end catch       ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_drug_doses_detailInsert", 1, "Success", "api/DrugDosesDetail", 1023);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drug_doses_detailInsert", 0, ex.Message, "api/DrugDosesDetail", 1023);
            }
        }

    }
}
