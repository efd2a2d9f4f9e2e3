/*
 * Installs sp_PurchaseReturnSlip, which returns the printable slip for one purchase return. The
 * header comes from purretu with party, sub-department and user details, and the item lines come
 * from pretdet grouped by product, batch and price. DropProc must run before PurchaseReturnSlip,
 * whose CREATE PROC fails while the name exists. Both methods send their SQL through
 * DapperHelper.ExecuteSqlStatement, and only the create step is logged through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment
{
    public class PurchaseReturnSlipModify
    {
        /// <summary>
        /// Drop failures are written to the console only and are not rethrown.
        /// </summary>
        public void DropProc()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PurchaseReturnSlip%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_PurchaseReturnSlip   ");
            str.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void PurchaseReturnSlip()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" create  proc sp_PurchaseReturnSlip @mrnNo varchar(11) ");
            str.Append(" as ");
            str.Append(" begin ");
            // An unknown return number raises a severity 16 error naming the number, and no result
            // set is returned.
            str.Append(" if not exists (select 1 from purretu where INV_NO = @mrnNo) ");
            str.Append(" begin ");
            str.Append(" raiserror('Invalid Invoice No. %s', 16, 1, @mrnNo) with nowait; ");
            str.Append(" end ");
            str.Append(" else ");
            str.Append(" begin ");
            str.Append(" with salesDetail as ( ");
            str.Append(" select a.*, b.particular, e.particular as subdept, b.reg_no, b.address, b.telephone, a.amount + a.excise as total,  ");
            // Net adds freight and subtracts adjust, scheme, rd and extra, with NULLs in those
            // columns counted as 0. netinwords repeats the same expression, so the words match the
            // number.
            str.Append(" (a.amount + a.cc_charge + a.cc_free + a.vat - a.discount + isnull(a.freight, 0) - isnull(a.adjust, 0) - isnull(a.scheme, 0) - isnull(a.rd, 0) - isnull(extra, 0)) as net, ");
            str.Append(" dbo.Currency_ToWords((a.amount + a.cc_charge + a.cc_free + a.vat - a.discount + isnull(a.freight, 0) - isnull(a.adjust, 0) - isnull(a.scheme, 0) - isnull(a.rd, 0) - isnull(extra, 0))) as netinwords, ");
            str.Append(" c.bs_date,  ");
            str.Append(" d.bs_date as bs_billdate, f.username  ");
            str.Append(" from purretu a ");
            // These are inner joins. A return whose party, sub-department, user or either date has
            // no matching row yields no header row, so the slip comes back empty even though the
            // existence check passed.
            str.Append(" join ac_code b on a.pt_code = b.ac_code ");
            str.Append(" join calendar c on a.ddate = c.ad_date ");
            str.Append(" join calendar d on a.bill_date = d.ad_date ");
            str.Append(" join sb_code e on b.sb_code = e.sb_code ");
            str.Append(" join userlist f on a.[user] = f.userid where a.inv_no = @mrnNo ");
            str.Append(" ), ");
            str.Append(" productdetails as ( ");
            // Lines with the same product, unit, rate, expiry, batch and MRP merge into one line,
            // with summed qty and free and the lowest sn. For example, two lines of one batch with
            // qty 5 and 3 print as one line of 8.
            str.Append(" select min(a.sn) as sn, b.prodname, b.unit, a.exp_date, a.batch, sum(a.qty) as qty, sum(a.free) as free, a.rate, a.mrp  ");
            str.Append(" from pretdet a ");
            str.Append(" join drug b on a.md_code = b.md_code ");
            str.Append(" where a.inv_no = @mrnNo ");
            str.Append(" group by b.prodname, b.unit, a.rate, a.exp_date, a.batch, a.mrp ");
            str.Append(" ) ");
            str.Append("  ");
            str.Append(" select s.*, p.sn, p.prodname, p.unit, p.exp_date, p.batch, p.qty, p.free, p.rate, p.mrp  ");
            str.Append(" from salesDetail s ");
            str.Append(" join productdetails p on s.inv_no = @mrnNo ");
            // Ordering by that lowest sn places each merged line where its first entry stood.
            str.Append(" order by p.sn; ");
            str.Append(" end ");
            str.Append(" end ");
            str.Append("  ");

            try
            {
                // Logs status 1 on success, or status 0 with the exception message on failure,
                // instead of throwing.
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_PurchaseReturnSlip", 1, "Success", "api/PurchaseReturnSlip", 842);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseReturnSlip", 0, ex.Message, "api/PurchaseReturnSlip", 842);
            }
        }

    }
}
