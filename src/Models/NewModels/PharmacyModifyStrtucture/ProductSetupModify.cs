/*
 * Creates four SQL Server stored procedures that work on the drug table: a report query filtered
 * by company and firm, an insert, an update keyed by MD_CODE, and a delete keyed by MD_CODE.
 * DropProc removes any existing procedures with these names. It must run before the create
 * methods, because CREATE PROCEDURE fails when a procedure of that name already exists. Each
 * create method builds its T-SQL text in a StringBuilder and runs it through
 * DapperHelper.ExecuteSqlStatement. It then reports the outcome through
 * SharedModify.PostModifyLog: status 1 with Success, or status 0 with the exception message,
 * tagged with the procedure name and a route string.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    /// <summary>
    /// Holds no fields. Every method makes its own StringBuilder, so the only required order is
    /// DropProc before the create methods.
    /// </summary>
    public class ProductSetupModify
    {
        /// <summary>
        /// Runs one conditional drop per procedure, in sequence. Unlike the create methods, these
        /// drops write nothing through PostModifyLog, so a failed drop shows only on the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder strQuery = new StringBuilder();
            // The IF EXISTS guard drops only when sys.procedures has a matching name. Running this
            // on a database that has none of the procedures is a no-op, not an error.
            strQuery.Append(" if exists (select name from sys.procedures ");
            strQuery.Append(" where (name like '%sp_ProductSetupReport%' ) ");
            strQuery.Append(" ) ");
            strQuery.Append(" begin ");
            strQuery.Append(" drop proc sp_ProductSetupReport   ");
            strQuery.Append(" end ");
            // Each drop has its own try/catch, so if one drop fails its message is printed and the
            // next drop still runs.
            try { DapperHelper.ExecuteSqlStatement(strQuery.ToString()); }
            catch (Exception e) { Console.Write("Error info:" + e.Message); }

            // Clear empties the builder so this batch does not carry the previous statement's
            // text. Without it, each later batch would also contain, and re-run, every earlier
            // drop.
            strQuery.Clear();
            strQuery.Append(" if exists (select name from sys.procedures ");
            strQuery.Append(" where (name like '%sp_DrugInsert%' ) ");
            strQuery.Append(" ) ");
            strQuery.Append(" begin ");
            strQuery.Append(" drop proc sp_DrugInsert   ");
            strQuery.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(strQuery.ToString()); }
            catch (Exception e) { Console.Write("Error info:" + e.Message); }

            // Same guarded drop as above, reusing the cleared builder for sp_DrugUpdate.
            strQuery.Clear();
            strQuery.Append(" if exists (select name from sys.procedures ");
            strQuery.Append(" where (name like '%sp_DrugUpdate%' ) ");
            strQuery.Append(" ) ");
            strQuery.Append(" begin ");
            strQuery.Append(" drop proc sp_DrugUpdate   ");
            strQuery.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(strQuery.ToString()); }
            catch (Exception e) { Console.Write("Error info:" + e.Message); }

            // Last guarded drop, for sp_DrugDelete. After it, all four create methods can run.
            strQuery.Clear();
            strQuery.Append(" if exists (select name from sys.procedures ");
            strQuery.Append(" where (name like '%sp_DrugDelete%' ) ");
            strQuery.Append(" ) ");
            strQuery.Append(" begin ");
            strQuery.Append(" drop proc sp_DrugDelete   ");
            strQuery.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(strQuery.ToString()); }
            catch (Exception e) { Console.Write("Error info:" + e.Message); }
        }

        //Crystal-Report(ProductSetup)
        public void ProductReport()
        {
            // Builds sp_ProductSetupReport, which takes @compcode and @firm and returns the
            // matching drug rows.
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" create proc sp_ProductSetupReport @compcode int,@firm int ");
            strQuery.Append(" as ");
            strQuery.Append(" begin ");
            // a.* returns every drug column, followed by compname from cmplist.
            strQuery.Append(" select a.*, b.compname  ");
            // The left join keeps drugs whose compcode has no cmplist row, with compname null. If
            // cmplist holds two rows for one compcode, each matching drug appears twice.
            strQuery.Append(" from drug a left join cmplist b on a.compcode=b.compcode ");
            // Both filters are equality tests, so a null argument matches no rows at all.
            strQuery.Append(" where a.compcode=@compcode and a.firm=@firm ");
            // Rows come back sorted by product name, which fixes the report's row order.
            strQuery.Append(" order by a.prodname ");
            strQuery.Append(" end ");
            strQuery.Append("  ");

            try
            {
                // The CREATE fails if sp_ProductSetupReport already exists, which is why DropProc
                // has to run first.
                DapperHelper.ExecuteSqlStatement(strQuery.ToString());
                // Reached only when the CREATE succeeded, so status 1 always means the procedure
                // now exists.
                SharedModify.PostModifyLog("sp_ProductSetupReport", 1, "Success", "api/ProductCrystalReport", 1017);
            }
            catch (Exception e)
            {
                // The exception is not rethrown. The caller returns normally and can learn of the
                // failure only from this console text and the status-0 log entry.
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ProductSetupReport", 0, e.Message, "api/ProductCrystalReport", 1017);
            }

        }

        //Add Product
        public void DrugInsert()
        {
            // Builds sp_DrugInsert, which adds exactly one drug row and assigns its MD_CODE
            // itself.
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append("    ");
            // To add a column, add a parameter here, a name in the insert column list and a value
            // in the values list. The column list and the values list pair up by position, so a
            // value placed out of order lands in the wrong column.
            strQuery.Append(" create procedure [dbo].[sp_DrugInsert](   ");
            strQuery.Append("    ");
            strQuery.Append("  @MD_CODE int ,   ");
            strQuery.Append("  @GENID int,   ");
            strQuery.Append("  @COMPCODE int,   ");
            strQuery.Append("  @REFCODE varchar(10),   ");
            strQuery.Append("  @PRODNAME varchar(40),   ");
            strQuery.Append("  @UNIT varchar(10),   ");
            strQuery.Append("  @PACKING varchar(10),   ");
            strQuery.Append("  @I_PRICE numeric(16, 4),   ");
            strQuery.Append("  @C_PRICE numeric(16, 4),   ");
            strQuery.Append("  @S_PRICE   numeric(16, 4) ,   ");
            strQuery.Append("   @IC_PRICE   numeric(16, 4) ,   ");
            strQuery.Append("   @MRP   numeric(16,4),   ");
            strQuery.Append("   @EX_PRICE   numeric(16, 4),   ");
            strQuery.Append("   @EXCISE   numeric(16, 4),   ");
            strQuery.Append("   @MARGIN   numeric(16, 4),   ");
            strQuery.Append("   @CUSTOM   numeric(16, 4),   ");
            strQuery.Append("   @VATAMT   numeric(16, 4),   ");
            strQuery.Append("   @VAT   varchar(1),   ");
            strQuery.Append("   @DISC   numeric(16, 4),   ");
            strQuery.Append("   @ROLEVEL   int ,   ");
            strQuery.Append("   @RACKNO   varchar(40),   ");
            strQuery.Append("   @ONMINQ   numeric(16, 4),   ");
            strQuery.Append("   @BONUS   numeric(16, 4),   ");
            strQuery.Append("   @ONMINL   numeric(16, 4),   ");
            strQuery.Append("   @LOTBONUS   numeric(16, 4),   ");
            strQuery.Append("   @USER   int,   ");
            strQuery.Append("   @FIRM   int,   ");
            strQuery.Append("   @DRUGCAT   int,   ");
            strQuery.Append("   @QTY_LIMIT   numeric(16, 4),   ");
            strQuery.Append("   @status   varchar(10) ,   ");
            strQuery.Append("   @ref_code   varchar(10),   ");
            strQuery.Append("   @MARGIN2   numeric(16, 4)   ,   ");
            strQuery.Append("   @GRPID   int    ,   ");
            strQuery.Append("   @wsunit   int    ,   ");
            strQuery.Append("   @period   int    ,   ");
            strQuery.Append("   @stockday   int    ,   ");
            strQuery.Append("   @leadtime   int    ,   ");
            strQuery.Append("   @box   int    ,   ");
            strQuery.Append("   @barcode   varchar(30)   ,   ");
            strQuery.Append("   @discount   varchar (1)   ,   ");
            strQuery.Append("   @MRP_IC_NC   varchar (1)   ,   ");
            strQuery.Append("   @t_price   numeric (12, 2)   ,   ");
            strQuery.Append("   @div_code   int    ,   ");
            strQuery.Append("   @COLOR   varchar (10)   ,   ");
            strQuery.Append("   @SIZE   varchar (10)   ,   ");
            strQuery.Append("   @div_id   int    ,   ");
            strQuery.Append("   @t_price_ic   numeric (12, 2)   ,   ");
            strQuery.Append("   @mrrate   numeric (12, 2)   ,   ");
            strQuery.Append("   @insurance   bit    ,   ");
            strQuery.Append("   @insurance_rate   numeric (12, 2)   ,   ");
            strQuery.Append("   @morning   bit    ,   ");
            strQuery.Append("   @afternoon   bit    ,   ");
            strQuery.Append("   @evening   bit    ,   ");
            strQuery.Append("   @night   bit    ,   ");
            strQuery.Append("   @empty   bit    ,   ");
            strQuery.Append("   @after_meal   bit    ,   ");
            strQuery.Append("   @before_meal   bit    ,   ");
            strQuery.Append("   @sleep   bit    ,   ");
            strQuery.Append("   @times   varchar (30)   ,   ");
            strQuery.Append("   @english   varchar (100)   ,   ");
            strQuery.Append("   @nepali   varchar (100)   ,   ");
            strQuery.Append("   @days   int    ,   ");
            strQuery.Append("   @remarks   varchar (100)   ,   ");
            strQuery.Append("   @dosetype   int    ,   ");
            strQuery.Append("   @dose_unit   float    ,   ");
            strQuery.Append("   @safety_stock   int    ,   ");
            strQuery.Append("   @rackid   int    ,   ");
            // The last parameter has no trailing comma, so a parameter appended after it needs a
            // comma added here.
            strQuery.Append("   @vat_Free   varchar (1)      ");
            strQuery.Append(" )   ");
            strQuery.Append("    ");
            strQuery.Append(" as    ");
            strQuery.Append(" begin    ");
            strQuery.Append("    ");
            strQuery.Append("    ");
            // @x holds the code the new row will get.
            strQuery.Append(" declare @x int    ");
            // The new code is the current largest MD_CODE plus one. On an empty table the max is
            // null, isnull turns it into 10000, and the first drug gets 10001. With a largest code
            // of 10250, the next drug gets 10251. Only the maximum counts, so gaps left by deleted
            // rows are never reused.
            strQuery.Append(" select @x = isnull(max(MD_CODE), 10000)+1 from drug   ");
            strQuery.Append("    ");
            strQuery.Append(" insert into drug    ");
            strQuery.Append(" (   ");
            strQuery.Append("     MD_CODE ,   ");
            strQuery.Append("  GENID ,   ");
            strQuery.Append("  COMPCODE ,   ");
            strQuery.Append("  REFCODE,   ");
            strQuery.Append("  PRODNAME ,   ");
            strQuery.Append("  UNIT ,   ");
            strQuery.Append("  PACKING ,   ");
            strQuery.Append("  I_PRICE ,   ");
            strQuery.Append("  C_PRICE ,   ");
            strQuery.Append("   S_PRICE  ,   ");
            strQuery.Append("   IC_PRICE  ,   ");
            strQuery.Append("   MRP   ,   ");
            strQuery.Append("   EX_PRICE  ,   ");
            strQuery.Append("   EXCISE   ,   ");
            strQuery.Append("   MARGIN   ,   ");
            strQuery.Append("   CUSTOM   ,   ");
            strQuery.Append("   VATAMT   ,   ");
            strQuery.Append("   VAT   ,   ");
            strQuery.Append("   DISC   ,   ");
            strQuery.Append("   ROLEVEL  ,   ");
            strQuery.Append("   RACKNO   ,   ");
            strQuery.Append("   ONMINQ   ,   ");
            strQuery.Append("   BONUS   ,   ");
            strQuery.Append("   ONMINL   ,   ");
            strQuery.Append("   LOTBONUS   ,   ");
            // USER is a reserved word in T-SQL, so the column name needs brackets. The parameter
            // @USER needs none, because the @ prefix already marks it as a variable.
            strQuery.Append("   [USER]   ,   ");
            strQuery.Append("   FIRM   ,   ");
            strQuery.Append("   DRUGCAT   ,   ");
            strQuery.Append("   QTY_LIMIT   ,   ");
            strQuery.Append("   status    ,   ");
            strQuery.Append("   ref_code   ,   ");
            strQuery.Append("   MARGIN2    ,   ");
            strQuery.Append("   GRPID       ,   ");
            strQuery.Append("   wsunit       ,   ");
            strQuery.Append("   period       ,   ");
            strQuery.Append("   stockday       ,   ");
            strQuery.Append("   leadtime      ,   ");
            strQuery.Append("   box    ,   ");
            strQuery.Append("   barcode      ,   ");
            strQuery.Append("   discount      ,   ");
            strQuery.Append("   MRP_IC_NC      ,   ");
            strQuery.Append("   t_price      ,   ");
            strQuery.Append("   div_code       ,   ");
            strQuery.Append("   COLOR      ,   ");
            strQuery.Append("   SIZE      ,   ");
            strQuery.Append("   div_id       ,   ");
            strQuery.Append("   t_price_ic      ,   ");
            strQuery.Append("   mrrate      ,   ");
            strQuery.Append("   insurance       ,   ");
            strQuery.Append("   insurance_rate      ,   ");
            strQuery.Append("   morning   ,   ");
            strQuery.Append("   afternoon      ,   ");
            strQuery.Append("   evening      ,   ");
            strQuery.Append("   night       ,   ");
            strQuery.Append("   empty       ,   ");
            strQuery.Append("   after_meal       ,   ");
            strQuery.Append("   before_meal      ,   ");
            strQuery.Append("   sleep     ,   ");
            strQuery.Append("   times      ,   ");
            strQuery.Append("   english      ,   ");
            strQuery.Append("   nepali      ,   ");
            strQuery.Append("   days       ,   ");
            strQuery.Append("   remarks      ,   ");
            strQuery.Append("   dosetype       ,   ");
            strQuery.Append("  dose_unit       ,   ");
            strQuery.Append("   safety_stock       ,   ");
            strQuery.Append("   rackid    ,   ");
            // The last column has no trailing comma; the values list at the end follows the same
            // rule.
            strQuery.Append("   vat_Free       ");
            strQuery.Append("    ");
            strQuery.Append(" )   ");
            strQuery.Append("    ");
            strQuery.Append(" values   ");
            strQuery.Append(" (   ");
            // The row's MD_CODE comes from the computed @x. The @MD_CODE argument is accepted by
            // the procedure but not written.
            strQuery.Append("  @x ,   ");
            strQuery.Append("  @GENID ,   ");
            strQuery.Append("  @COMPCODE ,   ");
            strQuery.Append("  @REFCODE,   ");
            strQuery.Append("  @PRODNAME ,   ");
            strQuery.Append("  @UNIT ,   ");
            strQuery.Append("  @PACKING ,   ");
            strQuery.Append("  @I_PRICE ,   ");
            strQuery.Append("  @C_PRICE ,   ");
            strQuery.Append("   @S_PRICE  ,   ");
            strQuery.Append("   @IC_PRICE  ,   ");
            strQuery.Append("   @MRP   ,   ");
            strQuery.Append("   @EX_PRICE  ,   ");
            strQuery.Append("   @EXCISE   ,   ");
            strQuery.Append("   @MARGIN   ,   ");
            strQuery.Append("   @CUSTOM   ,   ");
            strQuery.Append("   @VATAMT   ,   ");
            strQuery.Append("   @VAT   ,   ");
            strQuery.Append("   @DISC   ,   ");
            strQuery.Append("   @ROLEVEL  ,   ");
            strQuery.Append("   @RACKNO   ,   ");
            strQuery.Append("   @ONMINQ   ,   ");
            strQuery.Append("   @BONUS   ,   ");
            strQuery.Append("   @ONMINL   ,   ");
            strQuery.Append("   @LOTBONUS   ,   ");
            strQuery.Append("   @USER   ,   ");
            strQuery.Append("   @FIRM   ,   ");
            strQuery.Append("   @DRUGCAT   ,   ");
            strQuery.Append("   @QTY_LIMIT   ,   ");
            strQuery.Append("   @status    ,   ");
            strQuery.Append("   @ref_code   ,   ");
            strQuery.Append("   @MARGIN2    ,   ");
            strQuery.Append("   @GRPID       ,   ");
            strQuery.Append("   @wsunit       ,   ");
            strQuery.Append("   @period       ,   ");
            strQuery.Append("   @stockday       ,   ");
            strQuery.Append("   @leadtime      ,   ");
            strQuery.Append("   @box    ,   ");
            strQuery.Append("   @barcode      ,   ");
            strQuery.Append("   @discount      ,   ");
            strQuery.Append("   @MRP_IC_NC      ,   ");
            strQuery.Append("   @t_price      ,   ");
            strQuery.Append("   @div_code       ,   ");
            strQuery.Append("   @COLOR      ,   ");
            strQuery.Append("   @SIZE      ,   ");
            strQuery.Append("   @div_id       ,   ");
            strQuery.Append("   @t_price_ic      ,   ");
            strQuery.Append("   @mrrate      ,   ");
            strQuery.Append("   @insurance       ,   ");
            strQuery.Append("   @insurance_rate      ,   ");
            strQuery.Append("   @morning   ,   ");
            strQuery.Append("   @afternoon      ,   ");
            strQuery.Append("   @evening      ,   ");
            strQuery.Append("   @night       ,   ");
            strQuery.Append("   @empty       ,   ");
            strQuery.Append("   @after_meal       ,   ");
            strQuery.Append("   @before_meal      ,   ");
            strQuery.Append("   @sleep     ,   ");
            strQuery.Append("   @times      ,   ");
            strQuery.Append("   @english      ,   ");
            strQuery.Append("   @nepali      ,   ");
            strQuery.Append("   @days       ,   ");
            strQuery.Append("   @remarks      ,   ");
            strQuery.Append("   @dosetype       ,   ");
            strQuery.Append("  @dose_unit       ,   ");
            strQuery.Append("   @safety_stock       ,   ");
            strQuery.Append("   @rackid    ,   ");
            strQuery.Append("   @vat_Free      ");
            strQuery.Append(" )   ");
            strQuery.Append("    ");
            strQuery.Append(" end   ");
            try
            {
                // As with the report procedure, this CREATE fails while sp_DrugInsert still
                // exists.
                DapperHelper.ExecuteSqlStatement(strQuery.ToString());
                // The route string api/Drugix is passed to the log along with the procedure name
                // and the status.
                SharedModify.PostModifyLog("sp_DrugInsert", 1, "Success", "api/Drugix", 1017);
            }
            catch (Exception e)
            {
                // The failure is swallowed here too. The exception message goes both to the
                // console and into the status-0 log entry.
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DrugInsert", 0, e.Message, "api/Drugix", 1017);
            }
        }

        //Update Product
        public void DrugUpdate()
        {
            // Builds sp_DrugUpdate. It takes the same parameter list as sp_DrugInsert and
            // overwrites the drug row whose MD_CODE equals @MD_CODE.
            StringBuilder strQuery = new StringBuilder();
            // Unlike the insert procedure, this name has no [dbo] prefix, so it is created in the
            // executing user's default schema.
            strQuery.Append(" create procedure sp_DrugUpdate(   ");
            strQuery.Append("    ");
            strQuery.Append(" @MD_CODE int ,   ");
            strQuery.Append("  @GENID int,   ");
            strQuery.Append("  @COMPCODE int,   ");
            strQuery.Append("  @REFCODE varchar(10),   ");
            strQuery.Append("  @PRODNAME varchar(40),   ");
            strQuery.Append("  @UNIT varchar(10),   ");
            strQuery.Append("  @PACKING varchar(10),   ");
            strQuery.Append("  @I_PRICE numeric(16, 4),   ");
            strQuery.Append("  @C_PRICE numeric(16, 4),   ");
            strQuery.Append("  @S_PRICE   numeric(16, 4) ,   ");
            strQuery.Append("   @IC_PRICE   numeric(16, 4) ,   ");
            strQuery.Append("   @MRP   numeric(16,4),   ");
            strQuery.Append("   @EX_PRICE   numeric(16, 4),   ");
            strQuery.Append("   @EXCISE   numeric(16, 4),   ");
            strQuery.Append("   @MARGIN   numeric(16, 4),   ");
            strQuery.Append("   @CUSTOM   numeric(16, 4),   ");
            strQuery.Append("   @VATAMT   numeric(16, 4),   ");
            strQuery.Append("   @VAT   varchar(1),   ");
            strQuery.Append("   @DISC   numeric(16, 4),   ");
            strQuery.Append("   @ROLEVEL   int ,   ");
            strQuery.Append("   @RACKNO   varchar(40),   ");
            strQuery.Append("   @ONMINQ   numeric(16, 4),   ");
            strQuery.Append("   @BONUS   numeric(16, 4),   ");
            strQuery.Append("   @ONMINL   numeric(16, 4),   ");
            strQuery.Append("   @LOTBONUS   numeric(16, 4),   ");
            strQuery.Append("   @USER   int,   ");
            strQuery.Append("   @FIRM   int,   ");
            strQuery.Append("   @DRUGCAT   int,   ");
            strQuery.Append("   @QTY_LIMIT   numeric(16, 4),   ");
            strQuery.Append("   @status   varchar(10) ,   ");
            strQuery.Append("   @ref_code   varchar(10),   ");
            strQuery.Append("   @MARGIN2   numeric(16, 4)   ,   ");
            strQuery.Append("   @GRPID   int    ,   ");
            strQuery.Append("   @wsunit   int    ,   ");
            strQuery.Append("   @period   int    ,   ");
            strQuery.Append("   @stockday   int    ,   ");
            strQuery.Append("   @leadtime   int    ,   ");
            strQuery.Append("   @box   int    ,   ");
            strQuery.Append("   @barcode   varchar(30)   ,   ");
            strQuery.Append("   @discount   varchar (1)   ,   ");
            strQuery.Append("   @MRP_IC_NC   varchar (1)   ,   ");
            strQuery.Append("   @t_price   numeric (12, 2)   ,   ");
            strQuery.Append("   @div_code   int    ,   ");
            strQuery.Append("   @COLOR   varchar (10)   ,   ");
            strQuery.Append("   @SIZE   varchar (10)   ,   ");
            strQuery.Append("   @div_id   int    ,   ");
            strQuery.Append("   @t_price_ic   numeric (12, 2)   ,   ");
            strQuery.Append("   @mrrate   numeric (12, 2)   ,   ");
            strQuery.Append("   @insurance   bit    ,   ");
            strQuery.Append("   @insurance_rate   numeric (12, 2)   ,   ");
            strQuery.Append("   @morning   bit    ,   ");
            strQuery.Append("   @afternoon   bit    ,   ");
            strQuery.Append("   @evening   bit    ,   ");
            strQuery.Append("   @night   bit    ,   ");
            strQuery.Append("   @empty   bit    ,   ");
            strQuery.Append("   @after_meal   bit    ,   ");
            strQuery.Append("   @before_meal   bit    ,   ");
            strQuery.Append("   @sleep   bit    ,   ");
            strQuery.Append("   @times   varchar (30)   ,   ");
            strQuery.Append("   @english   varchar (100)   ,   ");
            strQuery.Append("   @nepali   varchar (100)   ,   ");
            strQuery.Append("   @days   int    ,   ");
            strQuery.Append("   @remarks   varchar (100)   ,   ");
            strQuery.Append("   @dosetype   int    ,   ");
            strQuery.Append("   @dose_unit   float    ,   ");
            strQuery.Append("   @safety_stock   int    ,   ");
            strQuery.Append("   @rackid   int    ,   ");
            strQuery.Append("   @vat_Free   varchar (1)      ");
            strQuery.Append(" )   ");
            strQuery.Append("    ");
            strQuery.Append(" as   ");
            strQuery.Append(" begin    ");
            strQuery.Append(" update DRUG    ");
            strQuery.Append(" set   ");
            strQuery.Append("    ");
            // Every listed column is assigned on each call. Callers must pass the current value
            // for any field they want to keep, because a null argument writes null into that
            // column.
            strQuery.Append(" GENID =  @GENID       ,   ");
            strQuery.Append("  COMPCODE = @COMPCODE,   ");
            strQuery.Append("  REFCODE = @REFCODE,   ");
            // PRODNAME takes the value passed in @PRODNAME.
            strQuery.Append("  PRODNAME= @PRODNAME ,   ");
            strQuery.Append("  UNIT=@UNIT ,   ");
            strQuery.Append("  PACKING=@PACKING ,   ");
            strQuery.Append("  I_PRICE=@I_PRICE ,   ");
            strQuery.Append("  C_PRICE=@C_PRICE ,   ");
            strQuery.Append("   S_PRICE=@S_PRICE  ,   ");
            strQuery.Append("   IC_PRICE = @IC_PRICE ,   ");
            strQuery.Append("   MRP  = @MRP ,   ");
            strQuery.Append("   EX_PRICE = @EX_PRICE ,   ");
            strQuery.Append("   EXCISE  = @EXCISE ,   ");
            strQuery.Append("   MARGIN  = @MARGIN ,   ");
            strQuery.Append("   CUSTOM  = @CUSTOM ,   ");
            strQuery.Append("   VATAMT  = @VATAMT ,   ");
            strQuery.Append("   VAT  = @VAT ,   ");
            strQuery.Append("   DISC = @DISC ,   ");
            strQuery.Append("   ROLEVEL = @ROLEVEL ,   ");
            strQuery.Append("   RACKNO = @RACKNO  ,   ");
            strQuery.Append("   ONMINQ  =@ONMINQ ,   ");
            strQuery.Append("   BONUS   =@BONUS,   ");
            strQuery.Append("   ONMINL  =@ONMINL ,   ");
            strQuery.Append("   LOTBONUS = @LOTBONUS   ,   ");
            // USER is bracketed here for the same reserved-word reason as in the insert.
            strQuery.Append("   [USER] =@USER  ,   ");
            strQuery.Append("   FIRM  = @FIRM ,   ");
            strQuery.Append("   DRUGCAT = @DRUGCAT  ,   ");
            strQuery.Append("   QTY_LIMIT =@QTY_LIMIT  ,   ");
            strQuery.Append("   status   = @status ,   ");
            strQuery.Append("   ref_code  =@ref_code ,   ");
            strQuery.Append("   MARGIN2   =@MARGIN2 ,   ");
            strQuery.Append("   GRPID      =@GRPID ,   ");
            strQuery.Append("   wsunit      =@wsunit ,   ");
            strQuery.Append("   period       =@period,   ");
            strQuery.Append("   stockday      =@stockday ,   ");
            strQuery.Append("   leadtime      =@leadtime,   ");
            strQuery.Append("   box    =@box,   ");
            strQuery.Append("   barcode     =@barcode ,   ");
            strQuery.Append("   discount      =@discount,   ");
            strQuery.Append("   MRP_IC_NC     =@MRP_IC_NC ,   ");
            strQuery.Append("   t_price      =@t_price,   ");
            strQuery.Append("   div_code      =@div_code ,   ");
            strQuery.Append("   COLOR     =@COLOR ,   ");
            strQuery.Append("   SIZE      =@SIZE,   ");
            strQuery.Append("   div_id     =@div_id  ,   ");
            strQuery.Append("   t_price_ic     =@t_price_ic ,   ");
            strQuery.Append("   mrrate      =@mrrate,   ");
            strQuery.Append("   insurance      =@insurance ,   ");
            strQuery.Append("   insurance_rate     =@insurance_rate ,   ");
            strQuery.Append("   morning   =@morning,   ");
            strQuery.Append("   afternoon      =@afternoon,   ");
            strQuery.Append("   evening      =@evening,   ");
            strQuery.Append("   night       =@night,   ");
            strQuery.Append("   empty      =@empty ,   ");
            strQuery.Append("   after_meal    =@after_meal   ,   ");
            strQuery.Append("   before_meal    =@before_meal  ,   ");
            strQuery.Append("   sleep    =@sleep ,   ");
            strQuery.Append("   times     =@times ,   ");
            strQuery.Append("   english    =@english  ,   ");
            strQuery.Append("   nepali      =@nepali,   ");
            strQuery.Append("   days       =@days,   ");
            strQuery.Append("   remarks      =@remarks,   ");
            strQuery.Append("   dosetype       =@dosetype,   ");
            strQuery.Append("   dose_unit       =@dose_unit,   ");
            strQuery.Append("   safety_stock       =@safety_stock,   ");
            strQuery.Append("   rackid    =@rackid,   ");
            // The final assignment has no trailing comma, since the WHERE clause follows directly.
            strQuery.Append("   vat_Free    =@vat_Free   ");
            strQuery.Append("    ");
            strQuery.Append("   where    ");
            strQuery.Append("    ");
            // MD_CODE is matched but never assigned, so a row's code cannot change through this
            // procedure. If no row has the given code, the update affects zero rows and raises no
            // error.
            strQuery.Append("   MD_CODE =@MD_CODE   ");
            strQuery.Append("   end   ");
            strQuery.Append("    ");
            try
            {
                // Fails if sp_DrugUpdate already exists, so DropProc must run first.
                DapperHelper.ExecuteSqlStatement(strQuery.ToString());
                SharedModify.PostModifyLog("sp_DrugUpdate", 1, "Success", "api/Drugix/Update", 1017);
            }
            catch (Exception e)
            {
                // Swallowed like the other create failures, and logged under the api/Drugix/Update
                // route with status 0.
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DrugUpdate", 0, e.Message, "api/Drugix/Update", 1017);
            }
        }

        //Delete product
        public void DrugDelete()
        {
            // Builds sp_DrugDelete, which takes only @MD_CODE.
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append("   create procedure sp_DrugDelete   ");
            strQuery.Append("   (@MD_CODE int)   ");
            strQuery.Append("    ");
            strQuery.Append("   as   ");
            strQuery.Append("   begin    ");
            strQuery.Append("   delete from DRUG    ");
            // Removes every row with the given code. An unknown code, or null, deletes nothing and
            // raises no error.
            strQuery.Append("   where MD_CODE=@MD_CODE   ");
            strQuery.Append("   end   ");
            strQuery.Append("    ");
            try
            {
                // Fails if sp_DrugDelete already exists; on success it logs status 1 under
                // api/Drugix/Delete.
                DapperHelper.ExecuteSqlStatement(strQuery.ToString());
                SharedModify.PostModifyLog("sp_DrugDelete", 1, "Success", "api/Drugix/Delete", 1017);
            }
            catch (Exception e)
            {
                // The exception is not rethrown, so the caller continues as if the create had run.
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DrugDelete", 0, e.Message, "api/Drugix/Delete", 1017);
            }
        }
    }
}
