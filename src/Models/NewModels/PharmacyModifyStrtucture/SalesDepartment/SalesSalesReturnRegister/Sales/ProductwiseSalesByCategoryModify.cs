/*
 * Installs sp_SalesReportByDrugCategory, a line-level report that lists sale lines from salrec and
 * return lines from salretu in one result. Returns carry negative quantity and amount. DropProc
 * removes an existing copy first, because the create batch fails when one exists.
 * SalesReportByDrugCategory records the outcome through SharedModify.PostModifyLog.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales
{
    public class ProductwiseSalesByCategoryModify
    {

        /// <summary>
        /// Guarded by IF EXISTS, and errors are only printed to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SalesReportByDrugCategory%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalesReportByDrugCategory   ");
            sb.Append(" end ");



            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }



        public void SalesReportByDrugCategory()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append("    ");
            // @md_code, @drugcat and @firm each use 0 to match everything, and @init and @final
            // bound ddate inclusively.
            sb.Append("    CREATE procedure  sp_SalesReportByDrugCategory @drugcat int, @md_code int, @init datetime, @final datetime, @firm int      ");
            sb.Append("   as      ");
            sb.Append("   select a.DDATE, h.BS_DATE, a.INV_NO,      ");
            // The name comes from the member record when the sale is flagged opd or ipd, from
            // CSPARTY for SC sales, and from ac_code otherwise.
            sb.Append("   case when c.opd=1 or c.ipd=1 then f.PNAME else CASE when a.SALESTYPE='SC' then d.PARTICULAR else e.PARTICULAR end end as pname,      ");
            sb.Append("   g.referer, i.salesman,      ");
            // Free units count in the quantity and are priced at the line rate. For example, qty
            // 10, free 2 and rate 5 give qty 12 and amount 60.
            sb.Append("    a.MD_CODE, b.PRODNAME, b.UNIT, a.BATCH, a.EXP_DATE, a.QTY+a.FREE as qty, a.rate, (a.QTY+a.FREE)*a.rate as Amount      ");
            sb.Append("   From salrec a      ");
            sb.Append("   left join drug b on a.MD_CODE=b.md_code      ");
            sb.Append("   left join sales c on a.INV_NO=c.inv_no      ");
            sb.Append("   left join csparty d on a.PT_CODE=d.CODE      ");
            sb.Append("   left join ac_code e on a.PT_CODE=e.ac_code      ");
            sb.Append("   left join member f on c.hospid=f.hospid      ");
            sb.Append("   left join referer g on c.refid=g.REFID      ");
            sb.Append("   left join calendar h on a.DDATE=h.AD_DATE      ");
            sb.Append("   left join salesman i on c.sm_code=i.sm_code      ");
            sb.Append("   where a.md_code= CASE when @md_code=0 then a.md_code else @md_code end      ");
            // Category matching is offset by one. @drugcat 1 selects drugcat 0, which through
            // isnull also covers drugs with a NULL category or no drug row, and @drugcat 3 selects
            // drugcat 2.
            sb.Append("   and isnull(b.drugcat,0) = case when @drugcat=0 then isnull(b.drugcat,0) else @drugcat-1 end      ");
            sb.Append("   and a.FIRM= case when @firm=0 then a.firm else @firm end      ");
            sb.Append("   and ( a.ddate between @init and @final )      ");
            // UNION ALL keeps every line from both branches, so both selects must keep the same
            // column count and order.
            sb.Append("   union all      ");
            sb.Append("   select a.DDATE, h.BS_DATE, a.INV_NO,      ");
            // For returns, VR and XD notes take the name from CSPARTY. Referer and salesman are
            // emitted as empty strings.
            sb.Append("   case when c.opd=1 or c.ipd=1 then f.PNAME else CASE when (a.SALESTYPE='VR' or a.SALESTYPE='XD') then d.PARTICULAR else e.PARTICULAR end end as pname,      ");
            sb.Append("   '' as referer, '' as salesman,      ");
            // Negating quantity and amount lets a consumer sum a product's lines to get net
            // movement.
            sb.Append("    a.MD_CODE, b.PRODNAME, b.UNIT, a.BATCH, a.EXP_DATE,  -(a.QTY+a.FREE) as qty, a.RATE, -( (a.QTY+a.FREE)*a.rate) as Amount      ");
            sb.Append("   From salretu a      ");
            sb.Append("   left join drug b on a.MD_CODE=b.md_code      ");
            // Returns link to their credit note through INV_NO = CR_NO, which supplies the opd and
            // ipd flags and the hospid.
            sb.Append("   left join crnote c on a.INV_NO=c.CR_NO      ");
            sb.Append("   left join csparty d on a.PT_CODE=d.CODE      ");
            sb.Append("   left join ac_code e on a.PT_CODE=e.ac_code      ");
            sb.Append("   left join member f on c.hospid=f.hospid       ");
            sb.Append("   left join calendar h on a.DDATE=h.AD_DATE      ");
            sb.Append("   where a.md_code= CASE when @md_code=0 then a.md_code else @md_code end      ");
            sb.Append("   and isnull(b.drugcat,0) = case when @drugcat=0 then isnull(b.drugcat,0) else @drugcat-1 end      ");
            sb.Append("   and a.FIRM= case when @firm=0 then a.firm else @firm end      ");
            sb.Append("   and ( a.ddate between @init and @final )      ");
            // The ORDER BY applies to the whole union, sorting lines by product name, then date
            // and invoice.
            sb.Append("   order by b.PRODNAME, a.DDATE, a.INV_NO  ");

            try
            {
                // Success is logged with status 1, and a failure with status 0 and the exception
                // message.
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_SalesReportByDrugCategory", 1, "Success", "api/SalesReportByDrugCategory", 710);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesReportByDrugCategory", 0, ex.Message, "api/SalesReportByDrugCategory", 710);

            }

        }
    }
}
