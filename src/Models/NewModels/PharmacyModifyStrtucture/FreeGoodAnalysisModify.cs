/*
 * Installs the stored procedure sp_FreeGoodAnalysis, which reports, per drug, the free quantities
 * given out and taken in over a date range, with their values. DropProc removes any existing copy,
 * and FreeGoodAnalysisGet then sends the CREATE text through DapperHelper.ExecuteSqlStatement.
 * DropProc must run first when the procedure already exists, because SQL Server rejects CREATE
 * PROCEDURE for a name in use. Both methods catch every exception and write it to the console, so
 * a failed step never reaches the caller. Only the create step records its outcome through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class FreeGoodAnalysisModify
    {
        /// <summary>
        /// Checks sys.procedures for a name containing the text and drops sp_FreeGoodAnalysis only
        /// then, so running it when nothing is installed does no harm.
        /// </summary>
        public void DropProc()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_FreeGoodAnalysis%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_FreeGoodAnalysis   ");
            builder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

        }

        public void FreeGoodAnalysisGet()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(" create proc  sp_FreeGoodAnalysis @init datetime, @final datetime, @firm int,@compcode int ");
            builder.Append(" as ");
            builder.Append(" begin ");
            builder.Append(" begin try  ");
            builder.Append("         begin transaction ");
            builder.Append("          ");
            // The work table is a local temporary table, so each call has its own copy and
            // calls running at the same time do not share it.
            builder.Append("  IF OBJECT_ID('tempdb..#tFreegoods1') IS NOT NULL ");
            builder.Append("  DROP TABLE #tFreegoods1  ");
            builder.Append("  ");
            builder.Append(" create table #tFreegoods1 ( compname varchar(50),md_code int , prodname varchar(100), out_free int, out_value float, in_free int, in_value float )  ");
            builder.Append("  ");
            builder.Append("  ");
            builder.Append(" delete from #tFreegoods1 ");
            builder.Append("  ");
            builder.Append("  ");
            // Each drug gets one row. Out_Free is the free quantity in salrec minus the free
            // quantity in salretu for the same drug, firm and dates. For example, sales with free
            // 10 and 5 and a return with free 3 give 12. isnull turns a drug with no matching rows
            // into 0 instead of NULL.
            builder.Append(" insert into #tFreegoods1 (compname,md_code, prodname, out_free, out_value, in_free, in_value )  ");
            builder.Append("  select c.COMPNAME, a.md_code, a.prodname, ");
            builder.Append("  isnull( (select sum(free) from salrec where a.md_code=md_code and ddate>=@init and ddate<=@final and firm=@firm group by md_code),0) -  ");
            builder.Append("  isnull( (select sum(free) from salretu where a.md_code=md_code and ddate>=@init and ddate<=@final and firm=@firm group by md_code),0)as Out_Free, ");
            builder.Append("  isnull( (select sum(free*rate) from salrec where a.md_code=md_code and ddate>=@init and ddate<=@final and firm=@firm group by md_code),0) as Out_value, ");
            builder.Append("  isnull( (select sum(free) from purcdet where a.md_code=md_code and ddate>=@init and ddate<=@final and firm=@firm group by md_code),0) as In_Free,  ");
            // In_Value weights each purchase line's free quantity by i_price scaled by cc as a
            // percentage. For example, free 4, i_price 25 and cc 50 give 4*25*50/100 = 50.
            builder.Append("  isnull( (select sum(free*i_price*cc/100) from purcdet where a.md_code=md_code and ddate>=@init and ddate<=@final and firm=@firm group by md_code),0) as In_Value  ");

            // Company names come from cmplist rows whose tag is not 'I', keeping rows where tag is
            // NULL. The left join keeps drugs with no such company, and those drugs get a NULL
            // compname.
            builder.Append("  from drug a left join (select a.*, b.particular from cmplist a left join ac_code b on a.ac_code=b.ac_code where  ");
            builder.Append("   ( A.tag<>'I' or A.tag is null)   ");
            builder.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end) c ");
            builder.Append("  on a.COMPCODE = c.COMPCODE ");
            // Only drugs with at least one salrec or purcdet line carrying free > 0 in the range
            // are listed, so drugs without free goods never appear.
            builder.Append("  where a.firm=@firm and  ( a.md_code in (select md_code from salrec where free>0  and ddate>=@init and ddate<=@final and firm=@firm ) or  ");
            builder.Append("  a.md_code in (select md_code from purcdet where free>0 and ddate>=@init and ddate<=@final and firm=@firm ) )  ");
            builder.Append("   and a.compcode=case when @compcode=0 then a.compcode else @compcode end ");
            builder.Append("  order by c.compname, a.prodname ");
            builder.Append("  ");
            builder.Append("  ");
            builder.Append("  ");
            // The rows come back in this final SELECT, which sets the order the caller sees:
            // company name, then product name.
            builder.Append(" select * from #tFreegoods1 order by compname, prodname  ");
            builder.Append("  ");
            builder.Append("  ");
            builder.Append("  DROP TABLE #tFreegoods1 ");
            builder.Append("      ");
            builder.Append("     commit transaction ");
            builder.Append("     end try ");
            // On any error the message is raised again at severity 16 and the transaction is
            // rolled back, so no partial result is left behind.
            builder.Append("     begin catch ");
            builder.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            builder.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            builder.Append("     raiserror(@err_msg,16,1) ");
            builder.Append("     rollback transaction ");
            builder.Append("     end catch ");
            builder.Append(" end ");


            // A successful create is logged with status 1 and "Success". A failure is logged with
            // status 0 and the exception message, under the same procedure name and route.
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_FreeGoodAnalysis", 1, "Success", "api/FreeGoodAnalysisGet", 956);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);               
                SharedModify.PostModifyLog("sp_FreeGoodAnalysis", 0, e.Message, "api/FreeGoodAnalysisGet", 956);
            }

        }

    }
}
