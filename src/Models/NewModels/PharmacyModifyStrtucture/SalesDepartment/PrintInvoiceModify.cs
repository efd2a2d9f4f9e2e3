/*
 * Rebuilds the sp_PrintInvoiceReport stored procedure by sending T-SQL text through
 * DapperHelper.ExecuteSqlStatement. DropProc must run before PrintInvoiceReport, because create
 * proc fails when a procedure with that name already exists. That failure would be caught and
 * logged with status 0. The created procedure returns one row per grouped product line of an
 * invoice. Each row repeats the invoice header, non-VAT totals, ward and party columns. The
 * procedure then raises that invoice's print count inside the same transaction.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment
{
    public class PrintInvoiceModify
    {
        /// <summary>
        /// The existence check is a LIKE substring match, while drop proc names
        /// sp_PrintInvoiceReport exactly. Errors here are only written to the console and are not
        /// passed to SharedModify.PostModifyLog, unlike the create step.
        /// </summary>
        public void DropProc()
        {
            StringBuilder DropProcedure = new StringBuilder();

            DropProcedure.Append(" if exists (select name from sys.procedures ");
            DropProcedure.Append(" where (name like '%sp_PrintInvoiceReport%' ) ");
            DropProcedure.Append(" ) ");
            DropProcedure.Append(" begin ");
            DropProcedure.Append(" drop proc sp_PrintInvoiceReport   ");
            DropProcedure.Append(" end ");

            try
            {
                DapperHelper
                    .ExecuteSqlStatement(DropProcedure.ToString(), null, null);
            }
            catch (Exception EX)
            {
                Console.Write("Error info:" + EX.Message);
            }
        }
        public void PrintInvoiceReport()
        {
            StringBuilder SPPrintInvoiceReport = new StringBuilder();
            SPPrintInvoiceReport.Append("  ");
            SPPrintInvoiceReport.Append(" create  proc sp_PrintInvoiceReport @invno varchar(11) ");
            SPPrintInvoiceReport.Append(" as ");
            SPPrintInvoiceReport.Append(" begin ");
            SPPrintInvoiceReport.Append(" begin try  ");
            // Everything from the header lookup to the print-count update runs in one transaction,
            // so a failing select means the increment is never committed.
            SPPrintInvoiceReport.Append(" begin transaction ");
            SPPrintInvoiceReport.Append("  ");
            SPPrintInvoiceReport.Append(" declare @idpNo int, @ptcode int ");
            // Each set raises an error if sales holds more than one row for the invoice, which
            // sends control to the catch block. With no matching row the variable is NULL, because
            // isnull only applies to a returned row, and wardDetails and userdetails then return
            // nothing.
            SPPrintInvoiceReport.Append(" set @idpNo = (select isnull(ipdno,0) from sales where inv_no = @invno) ");
            SPPrintInvoiceReport.Append(" set @ptcode = (select isnull(pt_code,0) from sales where inv_no = @invno) ");
            SPPrintInvoiceReport.Append("  ");
            SPPrintInvoiceReport.Append(" ;with productdetails as ( ");
            // Lines that share product, rate, cc, batch, vat, unit and expiry month and year merge
            // into one row with qty and free summed. MIN(SN) keeps the earliest line number, so
            // the final ORDER BY p.SN1 follows entry order.
            SPPrintInvoiceReport.Append(" select MIN(A.SN) AS SN1, A.MD_CODE, SUM(a.qty) AS QTY, SUM(a.free) AS FREE, a.rate, a.cc, b.Prodname,  ");
            // Month is the first three letters of nepalimonth.engmonth for the expiry month
            // number. The year goes through str, which left-pads to width 10, then ltrim, then
            // substring from position 3, so 2025 becomes 25.
            SPPrintInvoiceReport.Append("  substring(c.engmonth,1,3) as Month, substring(ltrim(str(datepart(year, a.exp_date))),3,4) as Year,  ");
            SPPrintInvoiceReport.Append("  b.unit, a.batch, a.vat, a.INV_NO  ");
            SPPrintInvoiceReport.Append("  from salrec a  ");
            SPPrintInvoiceReport.Append("  left join drug b on a.md_code=b.md_code   ");
            SPPrintInvoiceReport.Append("  left join nepalimonth c on month(a.exp_date)=c.sn   ");
            SPPrintInvoiceReport.Append("  WHERE A.INV_NO=@invno  ");
            SPPrintInvoiceReport.Append("  GROUP BY  ");
            SPPrintInvoiceReport.Append("  A.MD_CODE, a.rate, a.cc, b.Prodname, a.INV_NO, ");
            SPPrintInvoiceReport.Append("  substring(c.engmonth,1,3) ,substring(ltrim(str(datepart(year, a.exp_date))),3,4) ,  ");
            SPPrintInvoiceReport.Append("  b.unit, a.batch, a.vat  ");
            SPPrintInvoiceReport.Append(" ), ");
            SPPrintInvoiceReport.Append(" details as ( ");
            // print_count_ is read before the update at the end, so it holds the count from
            // earlier prints, which is 0 on the first print. Net is amount - discount + vat +
            // freight - roundoff, for example 1000 - 50 + 0 + 20 - 0.3 = 969.7.
            SPPrintInvoiceReport.Append(" select isnull(l.print_count,0) as print_count_, a.amount-isnull(a.roundoff,0) as amountT, a.*,a.amount-a.discount+a.vat+a.freight- isnull(a.roundoff,0) as net,  ");
            SPPrintInvoiceReport.Append("  d.referer, C.USERNAME,b.bs_date , e.groupname, g.particular as ward  ");
            SPPrintInvoiceReport.Append("  from sales a  ");
            SPPrintInvoiceReport.Append("  left join userlist c on  a.[user]=c.userid  ");
            SPPrintInvoiceReport.Append("  left join calendar b on a.ddate=b.ad_date  ");
            SPPrintInvoiceReport.Append("  left join referer d on a.refid=d.refid  ");
            SPPrintInvoiceReport.Append("  left join division e on a.dp_id=e.dp_id  ");
            SPPrintInvoiceReport.Append("  left join bedrack f on a.bedno=f.bedno  ");
            SPPrintInvoiceReport.Append("  left join ward g on f.wardno=g.wardno  ");
            SPPrintInvoiceReport.Append("  left join sales_info l on a.inv_no=l.inv_no  ");
            SPPrintInvoiceReport.Append("  WHERE A.INV_NO=@invno  ");
            SPPrintInvoiceReport.Append(" ), ");
            SPPrintInvoiceReport.Append(" total as ( ");
            // Only lines with vat=0 count here, and amount includes free quantity at the line
            // rate. Both discount columns compute qty*rate*discO/100. An invoice with no vat=0
            // line gets null t columns.
            SPPrintInvoiceReport.Append(" select sum( (qty+free) *rate) as amount, sum(qty*rate*discO/100) as Nondisc1, sum( (qty*rate)*disco/100) as nondisc, INV_NO as inv_no_ from salrec where vat=0 and inv_no=@invno group by INV_NO ");
            SPPrintInvoiceReport.Append(" ), ");
            SPPrintInvoiceReport.Append(" wardDetails as ( ");
            // Found through the admission number read from the sales row, not through the invoice,
            // so it depends on @idpNo being set above.
            SPPrintInvoiceReport.Append(" select b.Pname,a.bedno, a.ipdno, d.particular as ward from inpatient a  ");
            SPPrintInvoiceReport.Append(" left join member b on a.hospid=b.hospid left join bedrack c on a.bedno=c.bedno left join ward d on c.wardno=d.wardno where a.ipdno=@idpNo ");
            SPPrintInvoiceReport.Append(" ), ");
            SPPrintInvoiceReport.Append(" userdetails as ( ");
            SPPrintInvoiceReport.Append(" select * from csparty where code=@ptcode ");
            SPPrintInvoiceReport.Append(" ) ");
            SPPrintInvoiceReport.Append("  ");
            SPPrintInvoiceReport.Append("  ");
            SPPrintInvoiceReport.Append(" select p.*, ");
            // Header columns from details repeat on every product row. The net is also passed to
            // dbo.Currency_ToWords and returned as netinwords.
            SPPrintInvoiceReport.Append(" d.print_count_, d.firm, d.fy, d.ddate, d.hospid, d.pt_code, d.discount, d.duedate, d.cc_charge, d.cc_free, d.ord_date, d.doc_thru, d.excise, d.cn_date, d.salestype, d.billtime, d.doctor, d.tender, d.[change], d.[member], d.refid, d.posted, d.ipd, d.ipdno, d.department, d.scheme, d.sm_code, d.vat_type, d.opd, d.bulk_post, d.bulk_issue, d.bulk_code, d.challan, d.tran_date, d.dm_code, d.claim, d.rd, d.extra, d.paid, d.dp_id, d.paymode, d.ref_code, d.ref_no, d.cash, d.[card], d.billingon, d.disc_pc, d.tel_no, d.roundoff, d.naration, d.prescription_no, d.taxable_amount, d.print_count, d.cancelled, d.vat_free, d.bank_code, d.card_code,d.insurance_amount, d.net, dbo.Currency_ToWords(d.net) as netinwords, d.referer, d.username, d.bs_date, ");
            SPPrintInvoiceReport.Append(" t.*,w.PNAME, w.bedno, w.ipdno as ipdno_ward, w.ward,u.code, u.particular, u.reg_no, u.address, u.telephone, u.status, u.userid, u.pan, u.dda, u.ncda, u.ac_link_code, u.ref_code as ref_code_, u.mobile, u.email ");
            SPPrintInvoiceReport.Append(" from ");
            SPPrintInvoiceReport.Append(" productdetails p ");
            SPPrintInvoiceReport.Append(" left join details d on p.inv_no = d.INV_NO ");
            SPPrintInvoiceReport.Append(" left join total t on d.INV_NO = t.INV_NO_ ");
            SPPrintInvoiceReport.Append(" left join wardDetails w on w.ipdno = d.ipdno ");
            SPPrintInvoiceReport.Append(" left join userdetails u on u.code = d.pt_code ");
            SPPrintInvoiceReport.Append(" ORDER BY p.SN1 ");
            // Runs after the result set is produced. It adds 1 to the print count, treating NULL
            // as 0, and sets original_pending to 0. It changes nothing when sales_info has no row
            // for the invoice.
            SPPrintInvoiceReport.Append(" update sales_info set print_count=isnull(print_count,0)+1, original_pending=0 where inv_no=@invno ");
            SPPrintInvoiceReport.Append(" commit transaction ");
            SPPrintInvoiceReport.Append(" end try  ");
            SPPrintInvoiceReport.Append(" begin catch  ");
            SPPrintInvoiceReport.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            SPPrintInvoiceReport.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // raiserror at severity 16 inside the catch does not end the block, so the rollback
            // after it still runs and the caller receives the original error message.
            SPPrintInvoiceReport.Append("     raiserror(@err_msg,16,1) ");
            SPPrintInvoiceReport.Append("         rollback transaction ");
            SPPrintInvoiceReport.Append(" end catch ");
            SPPrintInvoiceReport.Append(" end ");
            SPPrintInvoiceReport.Append("  ");


            try
            {
                DapperHelper
                    .ExecuteSqlStatement(SPPrintInvoiceReport.ToString(), null, null);

                // On success, status 1 and "Success" are logged for the procedure name and route.
                // On failure, the exception message is written to the console and logged with
                // status 0.
                SharedModify.PostModifyLog("sp_PrintInvoiceReport", 1, "Success", "api/PrintInvoiceReport", 751);
            }
            catch (Exception EX)
            {
                Console.Write("Error info:" + EX.Message);
                SharedModify.PostModifyLog("sp_PrintInvoiceReport", 0, EX.Message, "api/PrintInvoiceReport", 751);
            }
        }
    }
}
