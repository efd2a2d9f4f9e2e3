/*
 * Installs the eight stored procedures behind patient discharge. They cover an account lookup for
 * billing, a line-by-line statement of an admission's bills, deposits, refunds and receipts,
 * separate totals for bills, invoice discounts, deposits and refunds, an ICD code search, and the
 * discharge insert itself. DropProc must run before the create methods, because each CREATE
 * PROCEDURE fails while the name still exists. Each create method builds one script, sends it
 * through DapperHelper.ExecuteSqlStatement and records success or the exception message with
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.DischargeSectionModify
{
    public class DischargeModify
    {
        /// <summary>
        /// Drops every discharge procedure before recreation.
        /// </summary>
        public void DropProc()
        {
            
            // Each drop is a separate batch inside its own try, so one failing drop is written to
            // the console and the remaining drops still run. Nothing is logged through
            // PostModifyLog here.
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_AcCodeSelectByFirmAndBillmode%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_AcCodeSelectByFirmAndBillmode  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Clear empties the shared builder; without it each batch would carry every earlier
            // drop statement in front of its own.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DischargeAmountByIpdno%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DischargeAmountByIpdno  ");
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
            sb.Append(" where (name like '%sp_DischargeTotal%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DischargeTotal  ");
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
            sb.Append(" where (name like '%sp_DischargeGetDiscount%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DischargeGetDiscount  ");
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
            sb.Append(" where (name like '%sp_DischargeGetDeposit%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DischargeGetDeposit  ");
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
            sb.Append(" where (name like '%sp_DischargeGetRefund%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DischargeGetRefund  ");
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
            sb.Append(" where (name like '%sp_DischargeIcdcodeSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DischargeIcdcodeSelect  ");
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
            sb.Append(" where (name like '%sp_Discharge_Insert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_Discharge_Insert  ");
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

        public void AcCodeSelectByFirmAndBillmode()
        {
            StringBuilder sb = new StringBuilder();
            // The search is a substring match: on AC_CODE as stored, and on PARTICULAR after upper
            // on both sides, so letter case is ignored there. Rows with FIRM 0 are returned for
            // every firm alongside that firm's own rows, and only accounts with billmode 'Y'
            // qualify.
            sb.Append(" CREATE  procedure sp_AcCodeSelectByFirmAndBillmode @firm int ,@search varchar(50) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select  ");
            sb.Append(" a.group_show,a.sbname,a.details,a.depriciation,a.snsb,a.sbname_nepali,a.grname,a.ac_type,a.sngr,a.grname_nepali,a.snac,a.billmode,a.groupname, ");
            sb.Append(" a.groups,a.groupdetail,a.grdetail,a.sbdetail,a.contra_ac_type,a.contra_sb_code,a.contra_group_show,a.contra_sbname,a.contra_snsb, ");
            sb.Append(" a.contra_gr_code,a.contra_groupname,a.contra_grname,a.contra_sngr,a.activity_code,a.sch,a.fund,a.contra_activity_code,a.contra_sch, ");
            sb.Append(" a.contra_fund,a.personal_account,a.AC_CODE,a.Ref_code,a.GR_CODE,a.SB_CODE,a.FIRM,a.PARTICULAR,a.C_PERSON,a.REG_NO,a.ADDRESS,a.TELEPHONE, ");
            sb.Append(" a.CR_LIMIT,a.SECT_CODE,a.LOCKED,a.WITHHELD,a.BOSS,a.CR_DAYS,a.TDS_CODE,a.dep_code,a.Main_Code,a.serial,a.inactive,a.DP_ID,a.tds, ");
            sb.Append(" a.disc,a.bank_code,a.bankno,a.paymode,a.u_category,a.category,a.debtor,a.supplier,a.shortname,a.BANK,a.CrCard,a.PRINT_DATE,a.term,a.mobileno, ");
            // FIXED comes back as fixed2, and sbname is returned a second time as SbDept.
            sb.Append(" a.pan,a.dda,a.ncda,a.subledger,a.email,a.email1,a.mobile1,a.sect_code1,a.created_date,a.FIXED as fixed2, ");
            sb.Append(" a.nepali_particular,a.sbname as SbDept  ");
            sb.Append(" from ac_code_view a  ");
            sb.Append("  WHERE  ");
            sb.Append("  (a.FIRM=0 OR a.FIRM=@firm) AND  ");
            sb.Append("  (  ");
            sb.Append("  a.AC_CODE LIKE '%'+@search+'%' or upper(a.PARTICULAR) LIKE '%'+upper(@search)+'%') ");
            sb.Append("  and a.billmode='Y'  ");
            // Sorting by ac_type, sngr, snsb and snac before ac_code groups accounts by those
            // columns first; ac_code only orders accounts within a group.
            sb.Append("  order by a.ac_type, a.sngr, a.snsb, a.snac, a.ac_code  ");
            sb.Append("  end ");
            sb.Append("   ");
            sb.Append("  ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_AcCodeSelectByFirmAndBillmode", 1, "Success", "api/Discharge/ac_code/Select",164);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_AcCodeSelectByFirmAndBillmode", 0, ex.Message, "api/Discharge/ac_code/Select",164);
            }
        }

        public void DischargeAmount()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_DischargeAmountByIpdno @ipdno int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // Each credit IPD bill becomes one debit line: amount - discount - all its
            // invoicediscount rows + vat - roundoff. For amount 1000, discount 50, discount rows
            // of 20 and 30, vat 13 and roundoff 3, this gives 1000 - 50 - 50 + 13 - 3 = 910. A
            // bill with no discount rows subtracts 0 through isnull.
            sb.Append(" select b.bs_date, a.ddate, a.inv_no , 'IPD SALES'  AS NARATION, a.amount-a.discount-sum( isnull( c.discount,0) )+a.vat-isnull(a.roundoff,0) as debit, 0 as credit, a.billtime ");
            sb.Append(" from opdbill a  with (nolock) left join calendar b  with (nolock) on a.ddate=b.ad_date ");
            sb.Append("  left join invoicediscount c  with (nolock) on a.inv_no=c.inv_no ");
            sb.Append(" where a.ipdno=@ipdno and a.ipd=1 and p_type='Credit'  ");
            // The GROUP BY collapses the rows produced by the invoicediscount join back to one per
            // bill, so the sum covers all of that bill's discounts. Every non-aggregated column in
            // the select must appear in this list.
            sb.Append(" group by b.bs_date, a.ddate, a.inv_no , a.billtime, a.amount, a.discount , a.vat , a.roundoff ");
            // UNION ALL, so two identical lines on the same date, time and number stay separate
            // and keep both amounts.
            sb.Append(" UNION ALL ");
            // Deposits and cash receipts are credits, while bills and refunds are debits. Across
            // all lines, debit minus credit nets the bills and refunds against the deposits and
            // receipts.
            sb.Append(" select b.bs_date,a.ddate, a.inv_no , 'DEPOSIT AMOUNT'  AS NARATION, 0 as debit, a.AMOUNT as credit, a.billtime ");
            sb.Append(" from DEPOSIT a  with (nolock) left join calendar b  with (nolock) on a.ddate=b.ad_date where a.ipdno=@ipdno  ");
            sb.Append(" UNION ALL ");
            sb.Append(" select b.bs_date,a.ddate, a.inv_no , 'REFUND AMOUNT'  AS NARATION, A.AMOUNT as debit, 0 as credit, a.billtime ");
            sb.Append(" from REFUND a  with (nolock) left join calendar b  with (nolock) on a.ddate=b.ad_date where a.ipdno=@ipdno  ");
            sb.Append(" UNION ALL ");
            // Receipt numbers come from R_no but are named inv_no so the column lines up with the
            // other three parts. Only receipts flagged ipd=1 for this admission are included.
            sb.Append(" select b.bs_date,a.ddate, a.R_no AS inv_no , 'CASH RECEIPT '  AS NARATION, 0 as debit, A.AMOUNT as credit, a.billtime ");
            sb.Append(" from RECEIPT a  with (nolock) left join calendar b  with (nolock) on a.ddate=b.ad_date where a.ipdno=@ipdno and a.ipd=1 ");
            // This ORDER BY applies to the whole union, putting lines from all four sources in
            // date, bill time and number order.
            sb.Append(" order by a.ddate , a.billtime , a.inv_no ");
            sb.Append("  ");
            sb.Append(" end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DischargeAmountByIpdno", 1, "Success", "api/Discharge/DischargeAmount",164);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargeAmountByIpdno", 0, ex.Message, "api/Discharge/DischargeAmount",164);
            }
        }

        public void DischargeTotal()
        {
            StringBuilder sb = new StringBuilder();
            // Sums the same net formula as the bill lines in sp_DischargeAmountByIpdno but leaves
            // out invoicediscount, which sp_DischargeGetDiscount returns separately. With no
            // matching bills the sum is null, not 0.
            sb.Append(" CREATE procedure sp_DischargeTotal (@ipdno int, @firm int, @p_type varchar(10)) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  ");
            sb.Append(" Select sum(amount-discount+vat- isnull(roundoff,0) ) as Total from opdbill  with (nolock) where ipd=1 and ipdno=@ipdno and firm=@firm and   ");
            sb.Append(" p_type=@p_type ");
            sb.Append("  ");
            sb.Append(" end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DischargeTotal", 1, "Success", "api/Discharge/DischargeTotal",164);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargeTotal", 0, ex.Message, "api/Discharge/DischargeTotal",164);
            }
        }

        public void DischargeGetDiscount()
        {
            StringBuilder sb = new StringBuilder();
            // The subquery uses the same ipd, ipdno, p_type and firm filter as sp_DischargeTotal.
            // Subtracting this sum from that total therefore matches the per-bill deduction made
            // in sp_DischargeAmountByIpdno; when no discount rows match, the result is null.
            sb.Append(" CREATE procedure sp_DischargeGetDiscount (@ipdno int, @p_type varchar(10), @firm int ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" Select sum(discount) as discount from invoicediscount  with (nolock) where inv_no in ");
            sb.Append(" (select inv_no from opdbill  with (nolock) where ipd=1 and ipdno=@ipdno and p_type=@p_type and firm=@firm ) ");
            sb.Append("  ");
            sb.Append(" end ");
            sb.Append("  ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DischargeGetDiscount", 1, "Success", "api/Discharge/DischargeDiscount",164);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargeGetDiscount", 0, ex.Message, "api/Discharge/DischargeDiscount",164);
            }
        }

        public void DischargeGetDeposit()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_DischargeGetDeposit (@ipdno int, @firm int) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // Unlike the deposit part of sp_DischargeAmountByIpdno, this total is limited to one
            // firm. With no deposit rows it returns null.
            sb.Append(" Select sum(amount) as Total from deposit  with (nolock)  where ipdno=@ipdno and firm=@firm  ");
            sb.Append("   ");
            sb.Append(" end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DischargeGetDeposit", 1, "Success", "api/Discharge/DischargeGetDeposit",164);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargeGetDeposit", 0, ex.Message, "api/Discharge/DischargeGetDeposit",164);
            }
        }

        public void DischargeGetRefund()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_DischargeGetRefund (@ipdno int, @firm int) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  ");
            // Same shape as sp_DischargeGetDeposit, summing refund rows for one admission and
            // firm; with no rows the sum is null.
            sb.Append(" Select sum(amount) as Total from refund  with (nolock) where  ipdno=@ipdno and firm=@firm  ");
            sb.Append("  ");
            sb.Append(" end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DischargeGetRefund", 1, "Success", "api/Discharge/GetRefund",164);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargeGetRefund", 0, ex.Message, "api/Discharge/GetRefund",164);
            }
        }

        public void DischargeIcdcodeSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_DischargeIcdcodeSelect @search varchar(50) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // TOP 100 caps the result. Only codes with status 'Active' are offered, and the search
            // text is matched as a substring of the code, the disease name or the group name. The
            // result columns are named Dieases and Groupname.
            sb.Append("  select top 100 a.icdcode, a.particular as Dieases, b.particular as Groupname, a.sex  ");
            sb.Append("  from icdcode a left join ICdCodeGroup b on a.icdgroup=b.icdgroup  ");
            sb.Append("  where a.status='Active' and ( a.icdcode like '%'+@search+'%' or a.particular like '%'+@search+'%' or b.particular like '%'+@search+'%') ");
            sb.Append("  end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DischargeIcdcodeSelect", 1, "Success", "api/Discharge/IcdCode",164);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargeIcdcodeSelect", 0, ex.Message, "api/Discharge/IcdCode",164);
            }
        }

        public void DischargeInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" CREATE procedure  sp_Discharge_Insert  ");
            sb.Append("  ( ");
            sb.Append("  @fy varchar(2), ");
            // The same @amount is written to the refund row and the discharge row and is also
            // passed to sp_Receipt_Insert. @inv_no is the refund number and @dischargeno is the
            // discharge number.
            sb.Append("   @inv_no varchar(11), @ipdno int, @amount float, @userid int, @billtime varchar(15), @posted bit, @firm int, ");
            sb.Append("  @ddate datetime ,@dischargeno varchar(11), @deposit float, @tender float, @member bit, @p_type varchar(6), @ac_code int,@paid float, @refid int, ");
            sb.Append("  ");
            sb.Append("   @discharge_type varchar(20), @discount numeric(16,4), @paid_amount numeric(16,4), ");
            sb.Append("   @R_no VARCHAR(11), ");
            sb.Append("   @Due varchar(3), ");
            sb.Append("  @Remarks varchar(50), @Hospid int, @Canceled bit, @PostLedger bit,@ipd bit, @SerialNo int, @refund bit,@rebate numeric(12,2), ");
            sb.Append("  @discharge_date datetime,@ICDCOde varchar(10)) ");
            sb.Append(" as ");
            sb.Append(" \tbegin ");
            sb.Append(" \t\tbegin try  ");
            sb.Append(" \t\t\tbegin transaction  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            // The refund row is inserted first, and its @inv_no is then stored in
            // discharge.refund_no, which ties the discharge to its refund.
            sb.Append(" Insert Into refund (fy, inv_no, ipdno, amount, userid, billtime, posted, firm, ddate) ");
            sb.Append(" Values (@fy, @inv_no, @ipdno, @amount, @userid, @billtime, @posted, @firm, @ddate ) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" Insert Into discharge (dischargeno, ddate, ipdno, firm, amount, deposit, tender, member, p_type, ac_code, fy, billtime, userid, paid, refid,  ");
            sb.Append(" posted, refund_no, discharge_type, discount, paid_amount )  ");
            sb.Append("  Values (@dischargeno, @ddate, @ipdno, @firm, @amount, @deposit, @tender, @member, @p_type, @ac_code, @fy, @billtime, @userid, @paid, @refid, @posted, ");
            sb.Append("  @inv_no, @discharge_type, @discount, @paid_amount)  ");
            sb.Append("   ");
            sb.Append("  ");
            sb.Append("  ");
            // sp_Receipt_Insert receives its arguments by position, so their order must match that
            // procedure's parameter list; the discharge number goes in third.
            sb.Append(" exec sp_Receipt_Insert @ddate, @R_no, @dischargeno, @fy, @BIlltime, @Due, @Remarks, @Hospid, @userid, @firm, @Amount, @canceled, @PostLedger, @ipdno, @ipd, @SerialNo, ");
            sb.Append("        @refund, @rebate  ");
            sb.Append("  ");
            sb.Append("  ");
            // Marks the admission as discharged and stores the given discharge date.
            sb.Append(" update inpatient set discharge=1 , discharge_date=@discharge_date where ipdno=@ipdno ");
            sb.Append("  ");
            sb.Append("  ");
            // Frees the patient's bed unless it is booked: only rows whose booked is null or 0
            // lose their ipdno and admitdate and are set to 'Vacant'.
            sb.Append(" update bedrack set ipdno= null, admitdate = null, remarkstype='Vacant' where ipdno=@ipdno and (booked is null or booked = 0 )  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            // The morbidity row is keyed by the discharge number, not by the refund's inv_no.
            sb.Append(" insert into Ipd_morbidity (inv_no, ICDCOde) values (@dischargeno, @ICDCOde)  ");
            sb.Append("  ");
            sb.Append(" \t  commit transaction ");
            sb.Append(" \t  end try  ");
            // An error in any step above lands here. RAISERROR at severity 16 passes the original
            // message to the caller without stopping the batch, so the rollback that follows still
            // undoes the work done in this transaction.
            sb.Append(" \t  begin catch  ");
            sb.Append(" \t  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("       select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("       raiserror(@err_msg,16,1) ");
            sb.Append(" \t\trollback transaction ");
            sb.Append("  ");
            sb.Append(" \t\t\tend catch ");
            sb.Append(" end ");
            sb.Append("  ");
            
            try
            {
                // A failure here means the CREATE itself failed, for example because an existing
                // copy was not dropped first. Errors raised later, when the procedure runs, never
                // reach this catch.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_Discharge_Insert", 1, "Success", "api/Discharge/Insert",164);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_Discharge_Insert", 0, ex.Message, "api/Discharge/Insert",164);
            }
        }
    }
}
