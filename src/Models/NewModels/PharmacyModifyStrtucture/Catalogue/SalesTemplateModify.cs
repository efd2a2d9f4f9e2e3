/*
 * Installs the SQL Server stored procedures behind sales templates: a named template row in
 * sales_template_name and its drug lines in template_salrec, linked by the template's sn. DropProc
 * removes all seven procedures. Each other method builds one create statement as text, runs it
 * through DapperHelper.ExecuteSqlStatement, and posts a success or failure entry with
 * SharedModify.PostModifyLog. A plain create fails when the procedure already exists, so DropProc
 * must run before the create methods. The five writing procedures do their work in a transaction
 * and turn any error into a severity 16 raiserror followed by a rollback.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    public class SalesTemplateModify
    {

        /// <summary>
        /// Each drop runs in its own try block, so a failure on one procedure is printed and the
        /// remaining drops still run. Nothing in this method posts to the modify log.
        /// </summary>
        public void DropProc()
        {
            // The if exists guard lets the drop run without error on a database where the
            // procedure was never created.
            StringBuilder stmt = new StringBuilder();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_sales_template_nameInsert%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_sales_template_nameInsert   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
            // Clear empties the shared builder. Without it, the next batch would still carry the
            // previous drop text ahead of its own.
            stmt.Clear();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_sales_template_nameUpdate%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_sales_template_nameUpdate   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
            stmt.Clear();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_sales_template_nameSelect%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_sales_template_nameSelect   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
            stmt.Clear();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_sales_template_nameDelete%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_sales_template_nameDelete   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
            stmt.Clear();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_SalesTemplateItemInsert%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_SalesTemplateItemInsert   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
            stmt.Clear();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_SalesTemplateItemList%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_SalesTemplateItemList   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
            stmt.Clear();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_SalesTemplateItemDel%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_SalesTemplateItemDel   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
        }
        /// <summary>
        /// Creates the insert procedure, which computes the next sn and inserts the new name inside
        /// one transaction.
        /// </summary>
        public void SalesTemplateNameInsert()
        {
            StringBuilder stmt = new StringBuilder();
            stmt.Append("    ");
            stmt.Append(" CREATE   proc sp_sales_template_nameInsert  @sn int, @name varchar(50)     ");
            stmt.Append(" as     ");
            stmt.Append(" begin     ");
            stmt.Append(" begin try      ");
            stmt.Append(" begin transaction     ");
            stmt.Append("      ");
            stmt.Append(" declare @max_sn int     ");
            // The next sn is the highest sn plus one, so a max of 7 gives 8. On an empty table max
            // returns NULL, isnull turns that into 0, and the first template gets 1.
            stmt.Append(" set @max_sn = isnull((select  max(sn) from sales_template_name),0)+1     ");
            stmt.Append("      ");
            stmt.Append(" insert into sales_template_name(sn, templatename) values (@max_sn, @name)      ");
            stmt.Append(" commit transaction      ");
            stmt.Append(" end try      ");
            // If any statement in the try fails, control jumps here with the transaction still
            // open.
            stmt.Append(" begin catch      ");
            stmt.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)     ");
            stmt.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()      ");
            // Severity 16 sends the message back to the calling client as an error. It does not
            // end the batch, so the rollback on the next line still runs and no partial insert
            // stays.
            stmt.Append("     raiserror(@err_msg,16,1)     ");
            stmt.Append("         rollback transaction     ");
            stmt.Append(" end catch     ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                // The success entry is posted only if ExecuteSqlStatement returns without
                // throwing, and the catch posts status 0 with the exception message instead. Every
                // create method below follows the same pattern.
                SharedModify.PostModifyLog("sp_sales_template_nameInsert", 1, "Success", "api/SalesTemplateNameInsert", 1042);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_sales_template_nameInsert", 0, err.Message, "api/SalesTemplateNameInsert", 1042);
            }
        }

        public void SalesTemplateNameUpdate()
        {
            StringBuilder stmt = new StringBuilder();
            stmt.Append(" create procedure sp_sales_template_nameUpdate(     ");
            stmt.Append("  @sn int,     ");
            stmt.Append("  @name varchar(50)     ");
            stmt.Append(" )     ");
            stmt.Append(" as     ");
            stmt.Append(" begin     ");
            stmt.Append(" begin try        ");
            stmt.Append(" begin transaction       ");
            stmt.Append(" update sales_template_name     ");
            stmt.Append(" set     ");
            stmt.Append("  templatename =@name     ");
            stmt.Append(" where      ");
            stmt.Append("  sn=@sn     ");
            stmt.Append("   commit transaction        ");
            stmt.Append(" end try        ");
            stmt.Append(" begin catch        ");
            stmt.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            stmt.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            stmt.Append("     raiserror(@err_msg,16,1)       ");
            stmt.Append("         rollback transaction       ");
            stmt.Append(" end catch     ");
            stmt.Append(" end     ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                SharedModify.PostModifyLog("sp_sales_template_nameUpdate", 1, "Success", "api/SalesTemplateName/Update", 1042);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_sales_template_nameUpdate", 0, err.Message, "api/SalesTemplateName/Update", 1042);
            }
        }

        /// <summary>
        /// Creates the search procedure. It only reads, so it uses no transaction, and it returns
        /// sn and templatename, aliased as name, sorted by name.
        /// </summary>
        public void SalesTemplateNameSelect()
        {

            StringBuilder stmt = new StringBuilder();
            stmt.Append("    ");
            stmt.Append(" CREATE procedure sp_sales_template_nameSelect  @search varchar(50)     ");
            stmt.Append("         ");
            stmt.Append(" as       ");
            stmt.Append(" begin       ");
            stmt.Append("        ");
            // The search text is wrapped in % on both sides, so it matches anywhere in the name:
            // 'ab' matches 'xaby'. An empty @search matches every non-NULL name.
            stmt.Append(" select sn ,templatename as name from sales_template_name  where templatename like'%'+@search+'%' order by templatename       ");
            stmt.Append("        ");
            stmt.Append(" end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                SharedModify.PostModifyLog("sp_sales_template_nameSelect", 1, "Success", "api/SalesTemplateNameSelect", 1042);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_sales_template_nameSelect", 0, err.Message, "api/SalesTemplateNameSelect", 1042);
            }
        }
        public void SalesTemplateNameDelete()
        {
            StringBuilder stmt = new StringBuilder();
            stmt.Append("    ");
            stmt.Append("  create procedure   sp_sales_template_nameDelete     ");
            stmt.Append("  (@sn int)     ");
            stmt.Append(" as     ");
            stmt.Append(" begin     ");
            stmt.Append(" begin try        ");
            stmt.Append(" begin transaction    ");
            stmt.Append("      ");
            stmt.Append(" delete from sales_template_name     ");
            stmt.Append(" where      ");
            stmt.Append(" sn=@sn    ");
            stmt.Append(" commit transaction        ");
            stmt.Append(" end try        ");
            stmt.Append(" begin catch        ");
            stmt.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            stmt.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            stmt.Append("     raiserror(@err_msg,16,1)       ");
            stmt.Append("         rollback transaction       ");
            stmt.Append(" end catch     ");
            stmt.Append(" end     ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                SharedModify.PostModifyLog("sp_sales_template_nameDelete", 1, "Success", "api/SalesTemplateName/Delete", 1042);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_sales_template_nameDelete", 0, err.Message, "api/SalesTemplateName/Delete", 1042);
            }
        }

        public void SalesTemplateItemInsert()
        {

            StringBuilder stmt = new StringBuilder();
            stmt.Append(" create   proc sp_SalesTemplateItemInsert @template_name_sn int, @md_code int, @qty int   ");
            stmt.Append(" as   ");
            stmt.Append(" begin   ");
            stmt.Append(" begin try    ");
            stmt.Append(" begin transaction   ");
            stmt.Append(" insert into template_salrec(sn, md_code, qty) values (@template_name_sn, @md_code, @qty)    ");
            stmt.Append(" commit transaction    ");
            stmt.Append(" end try    ");
            stmt.Append(" begin catch    ");
            stmt.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stmt.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stmt.Append("     raiserror(@err_msg,16,1)   ");
            stmt.Append("         rollback transaction   ");
            stmt.Append(" end catch   ");
            stmt.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                SharedModify.PostModifyLog("sp_SalesTemplateItemInsert", 1, "Success", "api/SalesTemplateItemInsert", 1042);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_SalesTemplateItemInsert", 0, err.Message, "api/SalesTemplateItemInsert", 1042);
            }
        }

        /// <summary>
        /// Creates the line listing procedure for one template. It returns every template_salrec
        /// column plus the drug's unit and name and a computed stock balance, without a
        /// transaction.
        /// </summary>
        public void SalesTemplateItemList()
        {

            StringBuilder stmt = new StringBuilder();
            stmt.Append(" create   proc sp_SalesTemplateItemList @template_name_sn int   ");
            stmt.Append(" as   ");
            stmt.Append(" begin   ");
            // balance sums the free quantity, qty - ncommitted, over unlocked stbal rows for the
            // same md_code, and isnull turns the NULL from no matching rows into 0. For example,
            // rows (qty 10, ncommitted 3) and (qty 5, ncommitted 5) give 7, because the second row
            // has no free stock and is filtered out.
            stmt.Append("  select a.*, b.unit, b.prodname, isnull( (select sum(qty-ncommitted)    ");
            stmt.Append("  from stbal     ");
            stmt.Append("  where a.md_code=md_code and    ");
            // exp_date is compared as a number against today's day number, and only rows where
            // the difference is at least 15 count toward the balance.
            stmt.Append("  locked=0 and (qty-nCommitted)>0 and exp_date-datediff(day,0,getdate())>=15),0) as balance from template_salrec a left join    ");
            // The left join keeps template lines whose md_code has no DRUG row. Their unit and
            // prodname come back NULL, and in SQL Server's ascending order those lines sort first.
            stmt.Append("  DRUG B    ");
            stmt.Append("  on a.md_code=b.md_code   ");
            stmt.Append("  where a.sn=@template_name_sn order by b.prodname    ");
            stmt.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                SharedModify.PostModifyLog("sp_SalesTemplateItemList", 1, "Success", "api/SalesTemplateItemList", 1042);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_SalesTemplateItemList", 0, err.Message, "api/SalesTemplateItemList", 1042);
            }
        }
        /// <summary>
        /// Creates the line delete procedure. It matches on both md_code and sn, so removing a drug
        /// from one template leaves the same drug in other templates.
        /// </summary>
        public void SalesTemplateItemDelete()
        {

            StringBuilder stmt = new StringBuilder();
            stmt.Append("    ");
            stmt.Append(" create proc  sp_SalesTemplateItemDel @sn int, @md_code int   ");
            stmt.Append(" as   ");
            stmt.Append(" begin   ");
            stmt.Append(" begin try    ");
            stmt.Append(" begin transaction   ");
            // If no row has that pair, nothing is deleted and the transaction still commits
            // without error.
            stmt.Append(" delete from template_salrec where md_code=@md_code and sn=@sn   ");
            stmt.Append(" commit transaction   ");
            stmt.Append(" end try    ");
            stmt.Append(" begin catch    ");
            stmt.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stmt.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stmt.Append("     raiserror(@err_msg,16,1)   ");
            stmt.Append("         rollback transaction   ");
            stmt.Append(" end catch   ");
            stmt.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                SharedModify.PostModifyLog("sp_SalesTemplateItemDel", 1, "Success", "api/SalesTemplateItemDelete", 1042);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_SalesTemplateItemDel", 0, err.Message, "api/SalesTemplateItemDelete", 1042);
            }
        }

    }
}
