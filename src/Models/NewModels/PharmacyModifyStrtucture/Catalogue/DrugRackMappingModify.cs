/*
 * Creates the stored procedures that link drugs to racks through the drug2rack table: listing a
 * drug's rack links, adding a link, and deleting one by its id. DropProc removes existing copies
 * first, since CREATE PROCEDURE fails on a name already in use. Each create method runs its text
 * through DapperHelper.ExecuteSqlStatement and reports the result with SharedModify.PostModifyLog,
 * posting status 1 on success and 0 with the exception message on failure.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    public class DrugRackMappingModify
    {
        /// <summary>
        /// Three guarded drops, each in its own try block; a failure is written to the console and
        /// the next drop still runs.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            //Drop proc to a database//
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_drug2rackSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_drug2rackSelect    ");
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
            sb.Append(" where (name like '%sp_drug2rackInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_drug2rackInsert   ");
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
            sb.Append(" where (name like '%sp_deleteDrugRack%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_deleteDrugRack   ");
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
        public void DrugRackSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  create procedure sp_drug2rackSelect @md_code int    ");
            sb.Append("  as    ");
            // The LEFT JOIN keeps every link for the drug even when its rackid has no drugrack
            // row; such rows return NULL for rackno and firm.
            sb.Append("  select a.*, b.rackno, b.firm    ");
            sb.Append("  from drug2rack a    ");
            sb.Append("  left join drugrack b on a.rackid=b.sn    ");
            sb.Append("  where a.md_code=@md_code    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_drug2rackSelect", 1, "Success", "api/DrugRackSelect", 1036);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drug2rackSelect", 0, ex.Message, "api/DrugRackSelect", 1036);
            }
        }
        /// <summary>
        /// Creates sp_drug2rackInsert, which writes one row per call with the given rack id and
        /// drug code inside a transaction.
        /// </summary>
        public void DrugRackInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  create procedure sp_drug2rackInsert @rackid int, @md_code int    ");
            sb.Append("  as    ");
            sb.Append(" begin try    ");
            sb.Append(" begin transaction   ");
            sb.Append("  insert into  drug2rack (rackid, md_code ) values (@rackid , @md_code )    ");
            sb.Append("    commit transaction   ");
            sb.Append(" end try    ");
            // On error the message is re-raised at severity 16 and the transaction is rolled back,
            // so the caller sees the failure and no partial row remains.
            sb.Append(" begin catch    ");
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("         rollback transaction   ");
            sb.Append(" end catch   ");
            sb.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_drug2rackInsert", 1, "Success", "api/DrugRackInsert", 1036);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drug2rackInsert", 0, ex.Message, "api/DrugRackInsert", 1036);
            }
        }
        /// <summary>
        /// Creates sp_deleteDrugRack, which deletes by the link's own id rather than by drug or
        /// rack; callers get that id from sp_drug2rackSelect, whose a.* returns every drug2rack
        /// column.
        /// </summary>
        public void DeleteDrugRack()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" CREATE  proc sp_deleteDrugRack @id int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" begin try    ");
            sb.Append(" begin transaction   ");
            // An id that matches no row deletes nothing and commits without error.
            sb.Append("   delete from drug2rack where id=@id   ");
            sb.Append("    commit transaction   ");
            sb.Append(" end try    ");
            sb.Append(" begin catch    ");
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("         rollback transaction   ");
            sb.Append(" end catch   ");
            sb.Append("    ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_deleteDrugRack", 1, "Success", "api/DeleteDrugRack", 1036);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_deleteDrugRack", 0, ex.Message, "api/DeleteDrugRack", 1036);
            }
        }
    }
}
