/*
 * Installs two SQL Server stored procedures: sp_GetMdCode, a product search with stock on hand and
 * days to earliest expiry, and sp_PartyWiseStockRegisterGet, a register of one product's movements
 * with one party. DropProc removes both and must run before MdCodeGet and Get, whose CREATE
 * statements fail if the names already exist. Each creation records its outcome through
 * SharedModify.PostModifyLog, and exceptions are printed rather than rethrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class PartywiseStockRegisterModify
    {
        /// <summary>
        /// Each drop runs in its own try block, so a failure dropping sp_GetMdCode still lets the
        /// second drop run; the builder is cleared and reused between them.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_GetMdCode%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_GetMdCode   ");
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
            sb.Append(" where (name like '%sp_PartyWiseStockRegisterGet%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartyWiseStockRegisterGet   ");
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

        /// <summary>
        /// Creates sp_GetMdCode, which returns at most 100 matching products ordered by name, code
        /// and md_code.
        /// </summary>
        public void MdCodeGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append("    ");
            sb.Append("    CREATE PROC sp_GetMdCode  @firm INT ,@compcode int,@search VARCHAR(50),@status VARCHAR(50)     ");
            sb.Append("    AS     ");
            sb.Append("    BEGIN     ");
            sb.Append("     select TOP 100 isnull(b.dayss,0) as dayss, Code, vat_Free, insurance_rate, insurance,ref_code, MD_code, ProdName, compcode, Packing, I_price, Ic_price, c_price, s_price, mrp, EXCISE, EX_PRICE, margin,custom,      ");
            sb.Append("     vatamt,vat,Disc,OnMinQ*1.00 as OnMinq,OnMinL*1.00 as OnMinL,Bonus*1.00 as Bonus,qty_limit*1.00 as qty_limit,LotBonus*1.00 as LotBonus,NcBill,NcTrade,      ");
            sb.Append("     SuperStock,firm,Unit,barcode,wsunit,rolevel,MRP_IC_NC,t_price , drugcat, cast ( isnull(b.qty,0) as float) as qty      ");
            sb.Append("     from drug_view a with (nolock)      ");
            // Stock is summed per md_code from stbal for @firm; dayss is the number of days from
            // now to the earliest expiry, so a batch expiring in 10 days gives 10 and an expired
            // one a negative value. Products with no stbal rows get qty 0 and dayss 0 through
            // ISNULL.
            sb.Append("     left join (select md_code as md_codes, sum(qty) as qty, DATEDIFF(DAY, GETDATE(), min(exp_date) ) as dayss from stbal with (nolock)        ");
            sb.Append("     where firm=@firm     ");
            sb.Append("     group by md_code ) b on a.md_code=md_codes      ");
            sb.Append("     where 1=1 AND      ");
            sb.Append("     isnull(a.insurance,0)=case when 0=0 then isnull(a.insurance,0) else 0 end and      ");
            sb.Append("     ( tag<>'I' or tag is null ) AND      ");
            // When @status is 'active', only rows with status ACTIVE pass; for any other value
            // both sides become '1' and status is not checked.
            sb.Append("      case when @status='active' then status else '1' end=case when @status='active' then 'ACTIVE'  else '1' end AND     ");
            // @compcode 0 keeps every company; any other value keeps only that company.
            sb.Append("    compcode=case when @compcode=0 then compcode else @compcode end and   ");
            sb.Append("      firm=1 AND      ");
            // @search matches as a substring in any of five code or name columns; an empty string
            // turns each pattern into '%%', which matches every non-NULL value.
            sb.Append("     (prodname like '%'+@search+'%' or md_code like '%'+@search+'%' or code like '%'+@search+'%' or barcode like '%'+@search+'%' or ref_code like '%'+@search+'%')      ");
            sb.Append("      order by prodname, code, md_code      ");
            sb.Append("      END     ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_GetMdCode", 1, "Success", "api/MdCodeGet", 970);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GetMdCode", 0, ex.Message, "api/MdCodeGet", 970);
            }

        }

        public void Get()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("   create proc  sp_PartyWiseStockRegisterGet @firm int, @init datetime,@final datetime, @pt_code int,  @md_code int, @type varchar(6)   ");
            sb.Append("   as   ");
            sb.Append("   begin   ");
            sb.Append("   if @type = 'CREDIT'   ");
            sb.Append("   begin   ");
            // CREDIT branch: sales of types SR and SS count as outward, sales returns of UR, XD,
            // WR and ZD as inward, purchase returns as outward and purchases as inward, with the
            // purchase rate taken from I_price. Each row fills either the in pair or the out pair,
            // with zeros in the other.
            sb.Append("   select a.ddate,b.bs_date, a.inv_no, a.batch, a.exp_date, 0 as In_qty, 0 as Free_qty, a.qty as out_Qty, a.free as Out_free,a.Rate, A.DISCO AS DISC , A.MRP     ");
            sb.Append("   from salrec a left join calendar b on a.ddate=b.ad_date   where    (a.salestype='SR'   OR A.SALESTYPE='SS' )   and a.pt_code=@pt_code and a.firm=@firm and a.ddate>=@init and  ");
            sb.Append("   a.ddate<=@final and a.md_code=@md_code    ");
            // UNION rather than UNION ALL removes rows identical in every column, so two matching
            // lines on one invoice appear once.
            sb.Append("   union    ");
            sb.Append("   select a.ddate, b.bs_date, a.inv_no, a.batch, a.exp_date, a.qty as in_qty, a.free as In_Free , 0 as OUt_Qty, 0  as Out_Free, a.rate, A.DISC , A.MRP from salretu a    ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date    ");
            sb.Append("   WHERE   (A.SALESTYPE='UR' OR A.SALESTYPE='XD'   OR A.SALESTYPE='WR' OR A.SALESTYPE='ZD' )   and a.pt_code=@pt_code and a.ddate>=@init and a.ddate<=@final and a.firm=@firm and a.md_code=@md_code     ");
            sb.Append("   union    ");
            sb.Append("   select a.ddate, b.bs_date, a.inv_no, a.batch, a.exp_date, 0 as In_qty, 0 as Free_qty, a.qty as out_Qty, a.free as Out_free,a.rate, A.DISC, A.MRP  from pretdet a    ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   where a.pt_code=@pt_code and a.ddate>=@init and a.ddate<=@final and a.firm=@firm and a.md_code=@md_code     ");
            sb.Append("   union    ");
            sb.Append("   select a.ddate, b.bs_date, a.inv_no, a.batch, a.exp_date, a.qty as in_qty, a.free as In_Free , 0 as OUt_Qty, 0  as Out_Free, a.I_price as rate, A.DISC, A.MRP  from purcdet a    ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   where a.pt_code=@pt_code and a.ddate>=@init and a.ddate<=@final and a.firm=@firm and a.md_code=@md_code    ");
            // Column names come from the first SELECT, so Free_qty here sorts the inward free
            // quantities; within one date and invoice, inward rows come before outward ones.
            sb.Append("   order by ddate, inv_no, in_qty desc, free_qty desc, out_qty desc, out_Free desc    ");
            sb.Append("   end    ");
            // CASH branch: cash sales (SC) as outward and returns of types VR and YD as inward;
            // BETWEEN includes both end dates, the same as the >= and <= tests above.
            sb.Append("   if @type = 'CASH'  begin  select a.ddate,b.bs_date, a.inv_no, a.batch, a.exp_date, 0 as  ");
            sb.Append("   In_qty, 0 as Free_qty, a.qty as out_Qty, a.free as Out_free,a.Rate, A.DISCO AS DISC , A.MRP    from salrec a left join calendar b on a.ddate=b.ad_date   where    a.salestype='SC'    ");
            sb.Append("   and a.pt_code=@pt_code and a.firm=@firm and a.ddate between @init  ");
            sb.Append(" and @final and a.md_code=@md_code    ");
            sb.Append(" union    ");
            sb.Append(" select a.ddate, b.bs_date, a.inv_no, a.batch, a.exp_date, a.qty as in_qty, a.free as In_Free , 0 as OUt_Qty, 0  as Out_Free, a.rate, A.DISC , A.MRP from salretu a   left join calendar b on a.ddate=b.ad_date    ");
            sb.Append(" WHERE   ( a.salestype='VR' OR A.SALESTYPE='YD' )   and a.pt_code=@pt_code and a.ddate between @init and @final and a.firm=@firm and a.md_code=@md_code     ");
            sb.Append(" order by ddate, inv_no, in_qty desc, free_qty desc, out_qty desc, out_Free desc    ");
            sb.Append(" end   ");
            sb.Append(" end ");


            try
            {
                // Only compiles the procedure; the log records 1 with Success, or 0 with the
                // exception message.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_PartyWiseStockRegisterGet", 1, "Success", "api/PartyWiseStockRegisterGet", 970);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartyWiseStockRegisterGet", 0, ex.Message, "api/PartyWiseStockRegisterGet", 970);
            }

        }
    }
}
