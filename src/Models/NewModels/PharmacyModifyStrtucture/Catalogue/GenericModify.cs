/*
 * Creates, through raw T-SQL batches, the stored procedures that read the dose-type list and read,
 * update and insert rows of the generic drug table. DropProc removes each of the four procedures
 * if a matching name exists. The other four methods each send one CREATE PROCEDURE batch. Because
 * CREATE fails when the procedure already exists, DropProc has to run before the create methods
 * whenever they are re-run. Each create method records its result through
 * SharedModify.PostModifyLog, while the drop steps only write failures to the console.
 */
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    /// <summary>
    /// Holds no state; every method builds its SQL in a local StringBuilder and sends it with no
    /// parameters, so the SQL text alone decides what is created or dropped.
    /// </summary>
    public class GenericModify
    {
        /// <summary>
        /// Drops the four procedures that the create methods below define, one batch per procedure,
        /// so a later CREATE PROCEDURE batch does not fail on an existing name.
        /// </summary>
        public void DropProc()
        {
            StringBuilder drop_proc_sql = new StringBuilder();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            // LIKE with surrounding % matches any procedure whose name contains this text, and '_'
            // inside the pattern matches any single character, so the existence test can match
            // more names than the single name dropped below.
            drop_proc_sql.Append(" where (name like '%sp_drug_dosesSelect%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_drug_dosesSelect   ");
            drop_proc_sql.Append(" end ");
            // Each drop has its own try, so a failed drop is written to the console and the
            // remaining drops still run; nothing is logged through PostModifyLog here.
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // The same builder is emptied and reused, so each batch holds only one drop statement.
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_GenericGetdata%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_GenericGetdata   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_GenericUpdate%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_GenericUpdate   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_GenericInsert%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_GenericInsert   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates a parameterless procedure that returns every drug_doses row sorted by
        /// doses_name.
        /// </summary>
        public void DrugdosesSelect()
        {
            StringBuilder drug_doses_select_sql = new StringBuilder();
            // CREATE PROCEDURE must start its batch, and with no BEGIN/END the body runs to the
            // end of the batch, so only the SELECT belongs to the procedure.
            drug_doses_select_sql.Append("  create procedure sp_drug_dosesSelect    ");
            drug_doses_select_sql.Append("  as    ");
            drug_doses_select_sql.Append("  select * From drug_doses order by  doses_name    ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drug_doses_select_sql.ToString(), null);
                // Logged only when the batch ran without an exception; the failure branch passes
                // the same name, route text and code with 0 and the exception message.
                SharedModify.PostModifyLog("sp_drug_dosesSelect", 1, "Success", "api/drugdoses", 1014);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the caller cannot tell from the return whether
                // the procedure exists.
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drug_dosesSelect", 0, ex.Message, "api/drugdoses", 1014);
            }
        }

        /// <summary>
        /// Creates a procedure that returns generic drugs joined with their group, dose type, dose
        /// detail and category, either all rows or one genid.
        /// </summary>
        public void GenericGetdata()
        {
            StringBuilder generic_getdata_sql = new StringBuilder();
            generic_getdata_sql.Append(" create procedure sp_GenericGetdata    ");
            generic_getdata_sql.Append(" @genid int   ");
            generic_getdata_sql.Append("    ");
            generic_getdata_sql.Append(" as    ");
            generic_getdata_sql.Append(" begin   ");
            // druggroup is joined twice on the same grpid (as b and as h), so the result carries
            // two groupname columns holding the same value, and catid comes from h.
            generic_getdata_sql.Append(" select h.catid, b.groupname, a.*, f.doses_name, g.detail_nepali, i.category_name, h.groupname    ");
            generic_getdata_sql.Append(" from generic a left join druggroup b on a.grpid=b.grpid    ");
            generic_getdata_sql.Append("  left join drug_doses f on a.dosetype=f.sn    ");
            generic_getdata_sql.Append("  left join drug_doses_detail g on a.dose_detail=g.id   ");
            generic_getdata_sql.Append("  left join druggroup h on  a.grpid=h.grpid    ");
            generic_getdata_sql.Append("  left join drug_category i on h.catid=i.catid    ");
            // With @genid = 0 the test becomes a.genid = a.GENID, true for every row whose genid
            // is not null; with @genid = 105 only the row whose genid is 105 is returned.
            generic_getdata_sql.Append("  where a.genid=case when @genid=0 then a.GENID else @GENID end   ");
            generic_getdata_sql.Append("  order by genericname   ");
            generic_getdata_sql.Append("    ");
            generic_getdata_sql.Append(" end   ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(generic_getdata_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_GenericGetdata", 1, "Success", "api/Genix", 1014);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GenericGetdata", 0, ex.Message, "api/Genix", 1014);
            }
        }

        /// <summary>
        /// Creates a procedure that renames a generic row and replaces its product_info, both
        /// matched by genid.
        /// </summary>
        public void GenericUpdate()
        {
            StringBuilder generic_update_sql = new StringBuilder();
            generic_update_sql.Append("  create procedure sp_genericUpdate @genericname varchar(100), @product_info varchar(max), @genid int    ");
            generic_update_sql.Append("  as    ");
            generic_update_sql.Append("  update generic set genericname=@genericname, product_info=@product_info where genid=@genid    ");
            // Without BEGIN/END this EXEC is part of the procedure body, so every update also runs
            // sp_Generic2DrugDetailUpdate for the same genid; SQL Server resolves called
            // procedures at run time, so creation does not need it to exist yet.
            generic_update_sql.Append("  exec sp_Generic2DrugDetailUpdate @genid    ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(generic_update_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_GenericUpdate", 1, "Success", "api/Genix/Update", 1014);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GenericUpdate", 0, ex.Message, "api/Genix/Update", 1014);
            }
        }

        /// <summary>
        /// Creates the insert procedure for the generic table, which picks the next genid itself
        /// inside a transaction.
        /// </summary>
        public void GenericInsert()
        {
            StringBuilder generic_insert_sql = new StringBuilder();
            generic_insert_sql.Append(" CREATE procedure sp_genericInsert(     ");
            // The row is stored with @x, computed below, not with the value passed in @GENID.
            generic_insert_sql.Append("   @GENID   int    ,     ");
            generic_insert_sql.Append("   @GENERICNAME   varchar (100)  ,     ");
            generic_insert_sql.Append("   @grpid   int   ,  ");
            generic_insert_sql.Append("   @drugcat   int   , ");
            generic_insert_sql.Append("   @morning   bit   ,     ");
            generic_insert_sql.Append("   @afternoon   bit   ,     ");
            generic_insert_sql.Append("   @evening   bit   ,     ");
            generic_insert_sql.Append("   @night   bit   ,     ");
            generic_insert_sql.Append("   @empty   bit   ,     ");
            generic_insert_sql.Append("   @after_meal   bit   ,     ");
            generic_insert_sql.Append("   @before_meal   bit   ,     ");
            generic_insert_sql.Append("   @sleep   bit   ,     ");
            generic_insert_sql.Append("   @times   varchar (30)  ,     ");
            generic_insert_sql.Append("   @english   varchar (100)  ,     ");
            generic_insert_sql.Append("   @nepali   varchar (100)  ,     ");
            generic_insert_sql.Append("   @days   int   ,     ");
            generic_insert_sql.Append("   @remarks   varchar (100)  ,     ");
            generic_insert_sql.Append("   @dosetype   int   ,     ");
            generic_insert_sql.Append("   @dose_Detail   int,     ");
            generic_insert_sql.Append("   @product_info varchar(max),     ");
            generic_insert_sql.Append(" @hib_code varchar(100),     ");
            generic_insert_sql.Append(" @ssf_code varchar(100)     ");
            generic_insert_sql.Append("      ");
            generic_insert_sql.Append(" )     ");
            generic_insert_sql.Append("      ");
            generic_insert_sql.Append(" as      ");
            generic_insert_sql.Append(" begin      ");
            generic_insert_sql.Append(" begin try         ");
            generic_insert_sql.Append("               begin transaction    ");
            generic_insert_sql.Append("      ");
            generic_insert_sql.Append(" declare @x int      ");
            // UPDLOCK with HOLDLOCK keeps the range read by MAX locked until commit, so two
            // concurrent inserts cannot compute the same id; on an empty table ISNULL yields 100
            // and the first id is 101, and after a maximum of 250 the next is 251.
            generic_insert_sql.Append(" select @x = isnull(max(GENID), 100)+1 from GENERIC with (updlock, holdlock)      ");
            generic_insert_sql.Append("      ");
            generic_insert_sql.Append(" insert into GENERIC(     ");
            generic_insert_sql.Append("      GENID    ,     ");
            generic_insert_sql.Append("   GENERICNAME    ,     ");
            generic_insert_sql.Append("   grpid     ,     ");
            generic_insert_sql.Append("   drugcat      ,     ");
            generic_insert_sql.Append("   morning     ,     ");
            generic_insert_sql.Append("   afternoon      ,     ");
            generic_insert_sql.Append("   evening     ,     ");
            generic_insert_sql.Append("   night     ,     ");
            generic_insert_sql.Append("   empty     ,     ");
            generic_insert_sql.Append("   after_meal     ,     ");
            generic_insert_sql.Append("   before_meal     ,     ");
            generic_insert_sql.Append("   sleep    ,     ");
            generic_insert_sql.Append("   times   ,     ");
            generic_insert_sql.Append("   english      ,     ");
            generic_insert_sql.Append("   nepali      ,     ");
            generic_insert_sql.Append("   days      ,     ");
            generic_insert_sql.Append("   remarks      ,     ");
            generic_insert_sql.Append("   dosetype      ,     ");
            generic_insert_sql.Append("   dose_Detail,     ");
            generic_insert_sql.Append("   product_info,     ");
            generic_insert_sql.Append("   hib_code,     ");
            generic_insert_sql.Append("   ssf_code     ");
            generic_insert_sql.Append(" )     ");
            generic_insert_sql.Append("      ");
            generic_insert_sql.Append(" values(     ");
            generic_insert_sql.Append("      @x   ,     ");
            generic_insert_sql.Append("   @GENERICNAME    ,     ");
            generic_insert_sql.Append("   @grpid     ,     ");
            generic_insert_sql.Append("   @drugcat      ,     ");
            generic_insert_sql.Append("   @morning     ,     ");
            generic_insert_sql.Append("   @afternoon      ,     ");
            generic_insert_sql.Append("   @evening     ,     ");
            generic_insert_sql.Append("   @night     ,     ");
            generic_insert_sql.Append("   @empty     ,     ");
            generic_insert_sql.Append("   @after_meal     ,     ");
            generic_insert_sql.Append("   @before_meal     ,     ");
            generic_insert_sql.Append("   @sleep    ,     ");
            generic_insert_sql.Append("   @times   ,     ");
            generic_insert_sql.Append("   @english      ,     ");
            generic_insert_sql.Append("   @nepali      ,     ");
            generic_insert_sql.Append("   @days      ,     ");
            generic_insert_sql.Append("   @remarks      ,     ");
            generic_insert_sql.Append("   @dosetype      ,     ");
            generic_insert_sql.Append("   @dose_Detail,     ");
            generic_insert_sql.Append("   @product_info ,     ");
            generic_insert_sql.Append(" @hib_code ,     ");
            generic_insert_sql.Append(" @ssf_code      ");
            generic_insert_sql.Append(" )     ");
            generic_insert_sql.Append("   commit transaction         ");
            generic_insert_sql.Append("    end try         ");
            generic_insert_sql.Append("    begin catch         ");
            generic_insert_sql.Append("    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            generic_insert_sql.Append("    select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            // RAISERROR at severity 16 inside CATCH does not stop the batch, so the rollback that
            // follows still runs and the caller receives the original error message.
            generic_insert_sql.Append("    raiserror(@err_msg,16,1)         ");
            generic_insert_sql.Append("    rollback transaction         ");
            generic_insert_sql.Append("    end catch    ");
            generic_insert_sql.Append(" end ");
            try
            {
                // A failure here, such as the procedure already existing, is caught, written to
                // the console and logged with status 0.
                Helpers.DapperHelper.ExecuteSqlStatement(generic_insert_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_GenericInsert", 1, "Success", "api/Genix", 1014);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GenericInsert", 0, ex.Message, "api/Genix", 1014);
            }
        }
    }

}
