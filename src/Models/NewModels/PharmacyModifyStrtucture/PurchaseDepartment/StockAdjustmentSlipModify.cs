/*
 * Installs sp_StockAdjustmentSlip, which returns one stock adjustment as printable rows. The
 * adjbook header, with date, user, firm and party, is repeated on each adjrec item line along with
 * the product name and line amount. DropProc must run before StockAdjustmentSlip, since CREATE
 * PROC fails while the name exists. Both methods send their SQL through
 * DapperHelper.ExecuteSqlStatement, and only the create outcome is logged via
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment
{
    public class StockAdjustmentSlipModify
    {
        /// <summary>
        /// Drop errors are written to the console only and are not rethrown.
        /// </summary>
        public void DropProc()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_StockAdjustmentSlip%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_StockAdjustmentSlip   ");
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

        public void StockAdjustmentSlip()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" create  proc sp_StockAdjustmentSlip @invno varchar(11) ");
            str.Append(" as ");
            str.Append(" begin ");
            // An unknown adjustment number raises a severity 16 error naming the number instead of
            // returning rows.
            str.Append(" if not exists (select 1 from adjbook where INV_NO = @invno) ");
            str.Append(" begin ");
            str.Append(" raiserror('Invalid Invoice No. %s', 16, 1, @invno) with nowait; ");
            str.Append(" end ");
            str.Append(" else ");
            str.Append(" begin ");
            str.Append(" with productDetails as ( ");
            str.Append(" SELECT a.*,b.prodname,b.unit,a.qty*a.rate as amount ");
            // The comma join with the where clause acts as an inner join, so an adjrec line whose
            // md_code has no drug row is left off the slip. The line amount is qty times rate.
            str.Append(" FROM ADJREC a, drug b ");
            str.Append(" where a.md_code=b.md_code ");
            str.Append(" and a.inv_no=@invNo ");
            str.Append(" ), ");
            str.Append(" salesDetails as ( ");
            // The header uses left joins, so missing calendar, user, firm or party rows give NULL
            // columns rather than dropping the header.
            str.Append(" select dbo.Currency_ToWords(a.amount) as amountinword, a.*,C.bs_date,b.username, d.firmname, e.particular ");
            str.Append(" from adjbook a left join calendar c on a.ddate=c.ad_date ");
            str.Append(" left join userlist b on a.[user]=b.userid ");
            str.Append(" left join firms d on a.firm=d.firm ");
            str.Append(" left join ac_code e on a.pt_code=e.ac_code ");
            str.Append(" where a.inv_no=@invno ");
            str.Append(" ) ");
            // Item columns that share a name with header columns in s.* are renamed, pt_code to
            // product_ptcode, remarks to product_remark and amount to product_amount, so both
            // values survive in the row.
            str.Append(" select s.*, p.sn, p.md_code, p.pt_code as product_ptcode, p.[type], p.batch, p.exp_date, p.qty, p.free, p.truerate, p.rate, p.i_price, p.c_price, p.s_price, p.excise, p.mrp, p.vat, p.disco, ");
            str.Append(" p.cc, p.remarks as product_remark, p.purdate, p.mrnno, p.ac_code, p.store, p.bonus, p.onminq, p.edited, p.barcode, p.barqty, p.t_price, p.tran_id, p.stocktransfer, ");
            str.Append(" p.prodname, p.unit, p.amount as product_amount ");
            // This is an inner join on inv_no, so a header with no item lines returns no rows.
            // Ordering by sn keeps the lines in entry order.
            str.Append(" from salesDetails s join productDetails p ");
            str.Append(" on s.inv_no = p.inv_no order by p.sn ");
            str.Append(" end ");
            str.Append(" end ");
            str.Append("  ");

            try
            {
                // Logs status 1 on success, or status 0 with the exception message on failure,
                // instead of throwing.
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_StockAdjustmentSlip", 1, "Success", "api/StockAdjustmentSlip", 843);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockAdjustmentSlip", 0, ex.Message, "api/StockAdjustmentSlip", 843);
            }
        }

    }
}
