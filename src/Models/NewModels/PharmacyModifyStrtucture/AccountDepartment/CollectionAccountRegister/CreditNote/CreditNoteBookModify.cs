/*
 * Prepares the credit-note book report by adding two columns to creditnote and one to crnote, and
 * by creating three stored procedures that fill and read per-session staging tables.
 * sp_CreditNoteBookInsert clears the caller's rows, identified by userid, session_id and login_id.
 * It then copies matching CR credit notes into tCrnoteBook with computed totals, and writes
 * filtered, optionally scaled rows into tCrNotebookReport. sp_CreditNoteBookSummary and
 * sp_CreditNoteBookSum read only that session's rows from tCrNotebookReport, so they return the
 * result of the last insert run for the same three ids. DropProc must run before the create
 * methods, which fail on an existing name.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class CreditNoteBookModify
    {
        /// <summary>
        /// Drops three procedures.
        /// </summary>
        public void DropProc()
        {
            // The checks run in this order because '%sp_CreditNoteBookSum%' also matches
            // sp_CreditNoteBookSummary; once Summary is dropped, the last check can find
            // sp_CreditNoteBookSum only.
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_CreditNoteBookInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_CreditNoteBookInsert   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_CreditNoteBookSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_CreditNoteBookSummary   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_CreditNoteBookSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_CreditNoteBookSum   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds insurance_amount, which sp_CreditNoteBookInsert reads to compute copay, so the
        /// column must be present for that procedure. On a repeat call the ALTER fails on the
        /// existing column, and the error is only written to the console.
        /// </summary>
        public void AlterCreditNote()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append("   alter table creditnote ");
            // The \t in the string is a tab that separates the column name from its type.
            sb.Append("   add insurance_amount\tnumeric(16,2) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds ref_invoice_number to creditnote. Like the other ALTER methods it posts no modify
        /// log, and a repeat call fails on the existing column with the error sent to the console.
        /// </summary>
        public void AlterTable()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append("   alter table creditnote ");
            sb.Append("   add ref_invoice_number varchar(11) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the same column to crnote, which is a different table from creditnote.
        /// </summary>
        public void AlterTableCrnote()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append("   alter table crnote ");
            sb.Append("   add ref_invoice_number varchar(11) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates the procedure that builds the report rows. Everything from the deletes through
        /// the second insert runs in one transaction, so on an error the session's earlier rows are
        /// restored and no partial rows remain.
        /// </summary>
        public void CreditNoteBookInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE proc sp_CreditNoteBookInsert @ddate bit, @init datetime, @final datetime, @invinit varchar(11), @invfinal varchar(11),@firm int, @pt_code int ,@ic bit, @type varchar(15), @search varchar(30), ");
            sb.Append(" @userid int, @session_id int, @login_id int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("     begin try  ");
            sb.Append("             begin transaction  ");
            sb.Append("  ");
            // Clearing the session's earlier rows first keeps repeated runs from stacking
            // duplicates; rows of other users or sessions are untouched.
            sb.Append(" delete from tCrnoteBook where userid = @userid and session_id = @session_id and login_id = @login_id ");
            sb.Append(" delete from tCrNotebookReport where userid = @userid and session_id = @session_id and login_id = @login_id ");
            sb.Append("  ");
            sb.Append(" insert into tCrnoteBook(div_id, paid_id, paid_checked, rep_code, comp_code, cc_charge, cc_free, ddate, cr_no,  ");
            sb.Append(" pt_code, amount, discount, VAT, ac_code, salestype, ref_no, userid, naration, billtime, bs_date, Net, copay,  particular, CONTRA, USERNAME, ipd, Non, Taxable,login_id,session_id,[user]) ");
           
            // Amount adds both cc columns and subtracts the round-off, so 100 + 5 + 0 - 0.50 gives
            // 104.50. A null roundoff or VAT_FREE counts as 0, but a null in any other term makes
            // the result null.
            sb.Append("  select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.pt_code, (a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0)) as amount,  ");
            // Discount folds scheme, rd, claim and extra into one figure, so the report's discount
            // already includes them.
            sb.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code,a.salestype,  ");
            sb.Append("  ' ' as ref_no, @userid as userid,  ");
            // Net = amount - discount - (rd + claim + extra) + vat + VAT_FREE + cc_charge +
            // cc_free - scheme - roundoff. For amount 100, discount 10, vat 13 and every other
            // term 0, Net is 103.
            sb.Append("  a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net,  ");
            // Copay is that same Net less insurance_amount, so Net 103 with insurance_amount 80
            // gives 23. When insurance_amount is 0 or null the comparison is not true and copay is
            // 0.
            sb.Append("  case when a.insurance_amount<>0 then  (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )-insurance_amount else 0 end as copay,  ");
            sb.Append("  b.particular,  ");
            // Two joins reach ac_code: b on pt_code gives the party name in particular, and D on
            // the row's own ac_code gives the contra name.
            sb.Append("  D.PARTICULAR AS CONTRA, E.USERNAME, a.ipd   ");
            sb.Append(" , 0.00 as Non, 0.00 as Taxable ,@login_id as login_id, @session_id as session_id, A.[user] ");
            // Calendar supplies bs_date for each ddate. With no calendar row bs_date is null, and
            // the row is still kept because every join here is a left join.
            sb.Append("  from creditnote a left join ac_code b on a.pt_code=b.ac_code left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D  ");
            sb.Append("  ON A.AC_CODE=D.AC_CODE LEFT JOIN USERLIST E ON A.[USER]=E.USERID where  ");

            sb.Append("  a.firm=case when @firm = 0 then a.firm else @firm end ");
            // @ddate picks the range: 1 filters on ddate between @init and @final, and 0 filters
            // on cr_no between @invinit and @invfinal, ignoring the other pair.
            sb.Append(" and ((a.ddate between @init and @final and @ddate =1) ");
            sb.Append("         or (a.cr_no between @invinit and @invfinal and @ddate =0)) ");
            sb.Append("  and A.SALESTYPE='CR' ");
            sb.Append("  ");
            // This insert lists no columns, so tCrNotebookReport's columns must be in the same
            // order as this select list.
            sb.Append(" insert into tCrNotebookReport ");
            sb.Append("  select 1 as sn , paid_checked, rep_code, comp_code, ddate, 0 as age, cr_no, pt_code,  ");
            // A non-zero @ic divides each money column by 1.6, so 160.00 becomes 100.00; with @ic
            // = 0 the values are divided by 1.
            sb.Append("  amount/(case when @ic = 0 then 1 else 1.6 end) as amount,  ");
            sb.Append("  discount/(case when @ic = 0 then 1 else 1.6 end) as discount, vat/(case when @ic = 0 then 1 else 1.6 end) as vat, ac_code, salestype, naration, billtime,  ");
            sb.Append("  bs_date, net/(case when @ic = 0 then 1 else 1.6 end) as net, particular, contra, username, ipd, ref_no, cc_charge/(case when @ic = 0 then 1 else 1.6 end) as cc_charge, cc_free/(case when @ic = 0 then 1 else 1.6 end) as cc_Free, userid, login_id, session_id, [user],copay/(case when @ic = 0 then 1 else 1.6 end) as copay  ");
            sb.Append("  from tCrnoteBook ");
            // @type 'All' compares 1 = 1 and keeps every row. 'Not Received' keeps rows whose
            // paid_checked is 0 or null, and 'Received' keeps paid_checked = 1. Any other value
            // yields null on the right and keeps no rows.
            sb.Append("  where case when @type='All' then 1 else isnull(paid_checked,0) end =case when @type='All' then 1 when @type='Not Received' then 0  when @type='Received' then 1 end ");
            // The search and party filters are applied here, and sp_CreditNoteBookSummary applies
            // them again when reading.
            sb.Append("  and  particular like '%'+@search+'%' ");
            sb.Append("  and pt_code=case when @pt_code = 0 then pt_code else @pt_code end ");
            sb.Append("  order by ddate, cr_no, sn  ");
            sb.Append(" commit transaction ");
            sb.Append("      end try  ");
            sb.Append("     begin catch  ");
            // The error text is captured and re-raised with severity 16 so the caller receives it,
            // and then the transaction is rolled back.
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");

            sb.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append("         rollback transaction ");
            sb.Append("             end catch ");
            sb.Append(" end ");
            sb.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // The success log means only that CREATE PROC succeeded; it says nothing about how
                // the procedure behaves when run.
                SharedModify.PostModifyLog("sp_CreditNoteBookInsert", 1, "Success", "api/CreditNoteBookInsert", 920);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CreditNoteBookInsert", 0, ex.Message, "api/CreditNoteBookInsert", 920);
            }
        }
        /// <summary>
        /// Returns the caller's staged rows in ddate, cr_no, sn order. It reads only
        /// tCrNotebookReport, so its output reflects the last sp_CreditNoteBookInsert run for the
        /// same userid, login_id and session_id.
        /// </summary>
        public void CreditNoteBookSummary()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append("  create   proc sp_CreditNoteBookSummary @search varchar(30), @pt_code int, @userid int, @login_id int, @session_id int   ");
            sb.Append("  as begin   ");
            sb.Append("  select * from tCrNotebookReport where userid = @userid and login_id = @login_id and session_id = @session_id    ");
            sb.Append("  and particular like '%'+@search+'%'   ");
            // A zero @pt_code keeps every party, as the same filter does in the insert procedure.
            sb.Append("  and pt_code = case when @pt_code = 0 then pt_code else @pt_code end   ");
            sb.Append("  order by ddate, cr_no, sn   ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_CreditNoteBookSummary", 1, "Success", "api/CreditNoteBookSummary", 920);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CreditNoteBookSummary", 0, ex.Message, "api/CreditNoteBookSummary", 920);
            }
        }

        /// <summary>
        /// Totals the money columns of the session's staged rows into one row. With no matching
        /// rows every total is null, since SUM over no rows returns null and no ISNULL wraps it.
        /// </summary>
        public void CreditNoteBookSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append("  CREATE proc sp_CreditNoteBookSum @search varchar(30),@userid int, @login_id int, @session_id int   ");
            sb.Append("  as begin   ");
            sb.Append(" select    ");
            sb.Append("  sum(amount) as  amount,    ");
            sb.Append("  sum(discount)  as  discount, sum(vat) as  vat, sum(net) as  Net, sum(copay) as  copay, sum(cc_charge)   ");
            sb.Append("  as  cc_charge, sum(cc_free) as  cc_free from tCrNotebookReport    ");
            // Unlike the summary procedure this one takes no @pt_code, so the totals cover every
            // party left in the staging table after the insert's own filtering.
            sb.Append("  where particular like '%'+@search+'%' and userid = @userid and login_id = @login_id and session_id = @session_id    ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_CreditNoteBookSum", 1, "Success", "api/CreditNoteBookSum", 920);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CreditNoteBookSum", 0, ex.Message, "api/CreditNoteBookSum", 920);
            }
        }
    }
}
