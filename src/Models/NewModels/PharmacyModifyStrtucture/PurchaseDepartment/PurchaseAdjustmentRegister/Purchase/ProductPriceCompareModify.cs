/*
 * Installs a stored procedure that lists every purchase line of one drug code from purcdet, with
 * the supplier name and calendar date, so prices paid for that item can be compared across
 * suppliers and over time. DropProc removes the procedure and has to be called before
 * ProductPriceCompareByMdcode, since CREATE PROC fails on an existing name. Both statements go
 * through DapperHelper.ExecuteSqlStatement. Only the create step logs its outcome through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class ProductPriceCompareModify
    {
        public void DropProc()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();
            ModifiedTableQuery.Append(" if exists (select name from sys.procedures ");
            ModifiedTableQuery.Append(" where (name like '%sp_ProductPriceCompareByMdcode%' ) ");
            ModifiedTableQuery.Append(" ) ");
            ModifiedTableQuery.Append(" begin ");
            ModifiedTableQuery.Append(" drop proc sp_ProductPriceCompareByMdcode   ");
            ModifiedTableQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
            }
        }

        /// <summary>
        /// Creates sp_ProductPriceCompareByMdcode, which takes a drug code and a text to search for
        /// in the supplier name.
        /// </summary>
        public void ProductPriceCompareByMdcode()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();
            ModifiedTableQuery.Append("    ");
            ModifiedTableQuery.Append("  CREATE proc sp_ProductPriceCompareByMdcode @md_code int,@search varchar(50)   ");
            ModifiedTableQuery.Append("  as   ");
            ModifiedTableQuery.Append("  begin   ");
            ModifiedTableQuery.Append("  select c.bs_date, a.ddate, a.inv_no, a.pt_code, b.particular, a.i_price, a.s_price, a.batch, a.qty, a.free, a.disc, a.mrp    ");
            ModifiedTableQuery.Append("  from purcdet a    ");
            // ac_code supplies the supplier name through pt_code, and calendar maps ddate to
            // bs_date.
            ModifiedTableQuery.Append("  left join ac_code b on a.pt_code=b.ac_code left join calendar c on a.ddate=c.ad_date    ");
            // Although ac_code is left-joined, this filter drops lines with no matching account,
            // because a NULL particular never satisfies LIKE. An empty @search becomes '%%' and
            // matches every supplier that has a name.
            ModifiedTableQuery.Append("  where b.particular like '%'+@search+'%'   ");
            ModifiedTableQuery.Append("  and a.md_code=@md_code   ");
            // Newest purchases come first, and lines on the same date are ordered by supplier
            // name.
            ModifiedTableQuery.Append("  order by ddate desc, b.particular    ");
            ModifiedTableQuery.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
                SharedModify.PostModifyLog("sp_ProductPriceCompareByMdcode", 1, "Success", "api/ProductPriceCompareByMdcode", 798);

            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
                SharedModify.PostModifyLog("sp_ProductPriceCompareByMdcode", 0, exception.Message, "api/ProductPriceCompareByMdcode", 798);

            }
        }
    }
}
