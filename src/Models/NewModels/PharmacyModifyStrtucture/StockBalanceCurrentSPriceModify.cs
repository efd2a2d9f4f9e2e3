/*
 * Rebuilds four SQL Server read procedures for stores, companies and stock balance at sale price,
 * each written as T-SQL text and run with DapperHelper.ExecuteSqlStatement. DropProc clears
 * existing copies first, which the create methods need because CREATE PROCEDURE fails on an
 * existing name. In several procedures a 0 parameter, or 'All' for @vat, switches a filter off.
 * Each batch has its own try, writes errors to the console and carries on; the create methods also
 * report the outcome through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class StockBalanceCurrentSPriceModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_storeSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_storeSelect   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_GeneralLedgerCompanySelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_GeneralLedgerCompanySelect   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SBCurrentSPrice%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SBCurrentSPrice   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SBCurrentSPriceSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SBCurrentSPriceSum   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void StoreGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" CREATE procedure sp_storeSelect   ");
            sb.Append(" (@id int)   ");
            sb.Append(" as   ");
            sb.Append(" begin    ");
            sb.Append(" select * from store    ");
            sb.Append(" where    ");
            sb.Append(" id=case when @id=0 then id else @id end   ");
            sb.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_storeSelect", 1, "Success", "api/Store", 942);//942 is the procedure Id and 1 status if proc updated

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_storeSelect", 0, ex.Message, "api/Store", 942);
            }
        }
        public void CompanyGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("  create procedure sp_GeneralLedgerCompanySelect @firm int ,@search varchar(50)  ");
            sb.Append("  as ");
            sb.Append("  begin ");
            sb.Append("  select a.*, b.particular from cmplist a left join ac_code b on a.ac_code=b.ac_code where  ");
            sb.Append("   ( A.tag<>'I' or A.tag is null)   ");
            sb.Append("  and a.firm=@firm  and a.compname like '%'+@search+'%'  ");
            sb.Append("  order by A.compname ");
            sb.Append("  end ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_GeneralLedgerCompanySelect", 1, "Success", "api/CompanySelect", 942);//942 is the procedure Id and 1 status if proc updated

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GeneralLedgerCompanySelect", 0, ex.Message, "api/CompanySelect", 942);
            }
        }
        public void SPriceGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  create  proc  sp_SBCurrentSPrice   @firm int ,@compcode int,@div_id int,@store int,@vat varchar(5)  ");
            sb.Append("  as  ");
            sb.Append("   begin  ");
            sb.Append("   select d.compname, a.store, A.md_code,a.batch,a.mrp,a.Exp_date,sum(a.qty) as nqty,a.s_price AS RATE,b.Prodname,  ");
            // age counts day boundaries from purdate to now, so a purchase made yesterday evening
            // gives 1.
            sb.Append("   b.unit as pack, sum(a.qty*a.s_price) as nvalue, a.c_price as cost_price, SUM( a.qty*a.c_price) as cost_amount, datediff(day, a.purdate, GETDATE())   ");
            sb.Append("   as age,a.purdate,a.mrnno,a.ac_code, b.vat  ");
            sb.Append("   from stbal a left join drug b on a.md_code=b.md_code  ");
            sb.Append("   left join CMPLIST d on d.COMPCODE = b.COMPCODE   ");
            sb.Append("   left join drugrack c on b.rackid=c.sn   ");
            // @vat='All' turns the vat filter off; otherwise a null drug vat is compared as empty
            // text, so @vat='' selects drugs with no vat.
            sb.Append("   where a.qty>0 and a.firm=@firm and ISNULL(b.vat,'')=case when @vat='All' then ISNULL(b.vat,'') else @vat end  ");
            // With @compcode=0 both sides are 1 and every row passes. With @compcode=5 the left
            // side is b.compcode, so only compcode 5 passes. A negative value makes the left side
            // null, so no row passes. The next line applies the same rule to @div_id.
            sb.Append("   and case when @compcode>0 then b.compcode when @compcode=0 then 1 end=case when @compcode=0 then 1 else @compcode end  ");
            sb.Append("   and case when @div_id>0 then b.DIV_ID when @div_id=0 then 1 end=case when @div_id =0 then 1 else @div_id end   ");
            sb.Append("    and a.store= case when @store=0 then a.store else @store end   ");
            sb.Append("   group by a.store,d.compname,a.md_code,a.batch,a.exp_date,a.s_price, a.c_price, a.mrp,b.prodname,b.unit,a.purdate,a.mrnno,a.ac_code, b.vat   ");
            sb.Append("   end  ");
            sb.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_SBCurrentSPrice", 1, "Success", "api/CurrentSPrice", 942);//942 is the procedure Id and 1 status if proc updated

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SBCurrentSPrice", 0, ex.Message, "api/CurrentSPrice", 942);
            }
        }

        /// <summary>
        /// The created procedure returns one row with summed qty and qty times s_price, using the
        /// same firm, company, division and vat filters as sp_SBCurrentSPrice. It has no store
        /// parameter and no qty&gt;0 condition, so its totals cover every stbal row of the firm,
        /// including rows at zero or below.
        /// </summary>
        public void SPriceGetSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  CREATE  proc sp_SBCurrentSPriceSum @firm int,@compcode int,@div_id int,@vat varchar(5) ");
            sb.Append("  as ");
            sb.Append("  begin ");
            sb.Append("  select sum(a.qty) as qty, sum((a.qty)*a.s_price)  as nAmount from stbal a left join drug b  on a.md_code =b.md_code where a.firm=@firm  ");
            sb.Append("   and ISNULL(b.vat,'')=case when @vat='All' then ISNULL(b.vat,'') else @vat end ");
            sb.Append("   and case when @compcode>0 then b.compcode when @compcode=0 then 1 end=case when @compcode=0 then 1 else @compcode end ");
            sb.Append("   and case when @div_id>0 then b.DIV_ID when @div_id=0 then 1 end=case when @div_id =0 then 1 else @div_id end  ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_SBCurrentSPriceSum", 1, "Success", "api/CurrentSPriceSum", 942);//942 is the procedure Id and 1 status if proc updated

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SBCurrentSPriceSum", 0, ex.Message, "api/CurrentSPriceSum", 942);
            }
        }
    }
}
