/*
 * Installs a per-session work table and three stored procedures for the cash receipt book report.
 * sp_CashReceiptBookInsert fills tRbook with filtered rbook rows tagged with the caller's userid,
 * login_id and session_id. sp_CashReceiptBookSummary lists those rows and sp_CashReceiptBookSum
 * totals them, and both read only rows carrying the same three ids, so the insert procedure has to
 * run first in a session. On the C# side, tRbookCreate and DropProc come before the create
 * methods, because CREATE TABLE and CREATE PROC fail when the object exists. Every exception is
 * caught and printed; the three procedure-creating methods also log through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CashReceipt
{
    public class CashReceiptBookModify
    {
        /// <summary>
        /// Drops the three report procedures so the create methods can run again. Each drop is
        /// guarded by an exists check on sys.procedures, and errors go only to the console.
        /// </summary>
        public void DropProc()
        {

            System.Text.StringBuilder dropProc = new System.Text.StringBuilder();
            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_CashReceiptBookInsert%' ) ");
            dropProc.Append(" ) ");
            dropProc.Append(" begin ");
            dropProc.Append(" drop proc sp_CashReceiptBookInsert   ");
            dropProc.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(dropProc.ToString(), null);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
            }

            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_CashReceiptBookSummary%' ) ");
            dropProc.Append(" ) ");
            dropProc.Append(" begin ");
            dropProc.Append(" drop proc sp_CashReceiptBookSummary   ");
            dropProc.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(dropProc.ToString(), null);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
            }


            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_CashReceiptBookSum%' ) ");
            dropProc.Append(" ) ");
            dropProc.Append(" begin ");
            dropProc.Append(" drop proc sp_CashReceiptBookSum   ");
            dropProc.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(dropProc.ToString(), null);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
            }
        }

        /// <summary>
        /// Creates the work table tRbook. If the table already exists, the CREATE TABLE fails and
        /// the exception is only printed, so columns added here are not added to an existing table.
        /// </summary>
        public void tRbookCreate()
        {
            System.Text.StringBuilder create = new System.Text.StringBuilder();
            // The procedure inserts into this table without a column list, so columns are filled
            // by position. The 38 columns here must stay in the same order as both SELECT lists in
            // sp_CashReceiptBookInsert, ending with userid, login_id and session_id.
            create.Append(" CREATE TABLE [dbo].[tRbook]( ");
            create.Append(" \t[bank_date] [datetime] NULL, ");
            create.Append(" \t[bs_bank_date] [varchar](10) NULL, ");
            create.Append(" \t[comp_code] [int] NULL, ");
            create.Append(" \t[compname] [varchar](50) NULL, ");
            create.Append(" \t[DDATE] [datetime] NULL, ");
            create.Append(" \t[fy] [varchar](1) NULL, ");
            // r_no is the only NOT NULL column. A source row with no receipt number therefore
            // fails the insert, which sends the procedure into its catch block and rolls back.
            create.Append(" \t[r_no] [varchar](11) NOT NULL, ");
            create.Append(" \t[pt_code] [int] NULL, ");
            create.Append(" \t[amount] [numeric](16,2) NULL, ");
            create.Append(" \t[discount] [numeric](12, 2) NULL, ");
            create.Append(" \t[tds] [numeric](16, 2) NULL, ");
            create.Append(" \t[net] [numeric](16, 2) NULL, ");
            create.Append(" \t[due] [numeric](16, 2) NULL, ");
            create.Append(" \t[vr_no] [varchar](9) NULL, ");
            create.Append(" \t[naration] [varchar](100) NULL, ");
            create.Append(" \t[user] [int] NULL, ");
            create.Append(" \t[firm] [int] NULL, ");
            create.Append(" \t[vr_type] [varchar](2) NULL, ");
            create.Append(" \t[billtime] [varchar](15) NULL, ");
            create.Append(" \t[docno] [varchar](10) NULL, ");
            create.Append(" \t[ipd] [bit] NULL, ");
            create.Append(" \t[bs_date] [varchar](10) NULL, ");
            create.Append(" \t[username] [varchar](50) NULL, ");
            create.Append(" \t[particular] [varchar](50) NULL, ");
            create.Append(" \t[address] [varchar](250) NULL, ");
            create.Append(" \t[acname] [varchar](50) NULL, ");
            create.Append(" \t[rep_code] [int] NULL, ");
            create.Append(" \t[repname] [varchar](25) NULL, ");
            create.Append(" \t[paytype] [int] NULL, ");
            create.Append(" \t[ledger_posting] [bit] NULL, ");
            create.Append(" \t[bank_name] [varchar](50) NULL, ");
            create.Append(" \t[cheque_no] [varchar](20) NULL, ");
            create.Append(" \t[div_id] [int] NULL, ");
            create.Append(" \t[division_name] [varchar](100) NULL, ");
            create.Append(" \t[ssf] [bit] NULL, ");
            create.Append(" \tuserid int, ");
            create.Append(" \tlogin_id int, ");
            create.Append(" \tsession_id int ");
            create.Append(" ) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(create.ToString(), null);
            }
           catch (Exception exp)
            {
                Console.Write(" Error info:" + exp.Message);
            }
        }

        /// <summary>
        /// Creates the procedure that rebuilds the caller's rows in tRbook inside one transaction.
        /// It first deletes the session's old rows, then inserts outpatient rows (ipd=0) and
        /// inpatient rows (ipd=1) from two queries joined by UNION ALL with matching filters.
        /// </summary>
        public void CashReceiptBookInsert()
        {
            System.Text.StringBuilder insert = new System.Text.StringBuilder();
            insert.Append("    ");
            insert.Append(" create proc sp_CashReceiptBookInsert @ddate bit, @init varchar(11), @final varchar(11),@rninit varchar(11),@rnfinal varchar(11), @pay_type varchar(10) ,@firm int,@orgid int,@userid int, @login_id int, @session_id int   ");
            insert.Append(" as   ");
            insert.Append(" begin   ");
            insert.Append("     begin try    ");
            insert.Append("             begin transaction    ");
            // Deleting only this userid, login_id and session_id triple lets sessions share
            // tRbook, and a rerun replaces that session's rows instead of adding to them. Because
            // the delete sits inside the transaction, a failed insert also restores the old rows.
            insert.Append(" delete from tRbook where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            insert.Append(" insert into tRbook   ");
            // pt_code takes the first positive value in the order ipdno, hospid, pt_code. For
            // example, ipdno 0, hospid 57 and pt_code 12 store 57, while ipdno 0 and hospid 0
            // store 12.
            insert.Append("  select a.bank_date, f.bs_date as bs_bank_date, a.comp_code, h.compname, a.DDATE, a.fy, a.r_no, case when a.ipdno>0 then a.ipdno else case when a.hospid>0 then a.hospid else a.pt_code end end as pt_code,    ");
            // net is amount plus discount plus tds, with a NULL tds counted as 0, and due is net
            // minus paid. For example, amount 900, discount 100, tds NULL and paid 600 give net
            // 1000 and due 400. A NULL paid makes due NULL.
            insert.Append("  a.amount, a.discount, a.tds, a.amount+a.discount+isnull(a.tds,0) as net,(a.amount+a.discount+isnull(a.tds,0)-a.paid) as due,  a.vr_no,    ");
            insert.Append("  a.naration, a.[user], a.firm, a.vr_type, a.billtime, a.docno, a.ipd, b.bs_date, c.username,    ");
            // particular holds the member name when the receipt has a hospid and the ac_code party
            // name otherwise. acname is the name of the receipt's own ac_code account.
            insert.Append("  case when a.hospid>0 then g.pname else d.particular end as particular, d.address, e.particular as acname, a.rep_code, i.repname, paytype, ledger_posting, bank_name, cheque_no, a.div_id, k.division_name, a.ssf,   ");
            insert.Append("  @userid as userid, @login_id as login_id, @session_id as session_id   ");
            insert.Append("  from rbook a left join calendar b on a.ddate=b.ad_date    ");
            insert.Append("  left join userlist c on a.[user]=c.userid    ");
            insert.Append("  left join ac_code d on a.pt_code=d.ac_code    ");
            insert.Append("  left join ac_code e on a.ac_code=e.ac_code    ");
            insert.Append("  left join calendar f on a.bank_date=f.ad_date    ");
            insert.Append("  left join member g on a.hospid=g.hospid    ");
            insert.Append("  left join cmplist h on a.comp_code=h.compcode    ");
            insert.Append("  left join replist i on a.rep_code=i.rep_code    ");
            insert.Append("  left join product_division K on a.div_id=K.div_id    ");
            insert.Append("  where a.ipd=0    ");
            insert.Append("  and    ");
            insert.Append("  a.firm= case when @firm=0 then a.firm else @firm end   ");
            // ALL keeps every paytype, CASH keeps 0 and CHEQUE keeps 1. Any other text makes the
            // CASE NULL, and a comparison with NULL is never true, so no rows match. Rows whose
            // paytype is NULL are left out even under ALL.
            insert.Append("   and a.paytype=(case when @pay_type = 'ALL' then a.paytype when @pay_type = 'CASH' then 0 when @pay_type = 'CHEQUE' then 1 END)   ");
            // @ddate chooses the range. With 1, rows filter on ddate between @init and @final;
            // with 0, they filter on r_no between @rninit and @rnfinal. Whichever pair is not
            // chosen is ignored.
            insert.Append("  and ((a.ddate between @init and @final and @ddate =1)   ");
            insert.Append("   or (a.r_no between @rninit and @rnfinal and @ddate =0))    ");
            // When @orgid is 0 or less, both sides are 1 and every row passes. When @orgid is 3,
            // only rows whose joined member has orgid 3 pass, so rows with no member record drop
            // out.
            insert.Append("   and case when @orgid>0 then g.orgid else 1 end =case when @orgid > 0 then @orgid else 1  end       ");
            insert.Append("  union all    ");
            // The inpatient branch always uses ipdno as pt_code and fixes due at 0. Name and
            // address come from member, reached through inpatient's hospid rather than through the
            // receipt's own hospid.
            insert.Append("  select  a.bank_date, h.bs_date as bs_bank_date, a.comp_code, i.compname, a.DDATE, a.fy, a.r_no, a.ipdno as  pt_code, a.amount, a.discount, a.tds, a.amount+a.discount+isnull(a.tds,0) as net, 0 as due, a.vr_no, a.naration, a.[user], a.firm, a.vr_type,    ");
            insert.Append("  a.billtime, a.docno, a.ipd, b.bs_date, c.username, e.pname as particular, e.address, g.particular as acname, a.rep_code, J.repname, paytype, ledger_posting, bank_name, cheque_no, a.div_id, k.division_name, a.ssf,   ");
            insert.Append("   @userid as userid, @login_id as login_id, @session_id as session_id   ");
            insert.Append("  from rbook a left join calendar b on a.ddate=b.ad_date    ");
            insert.Append("  left join userlist c on a.[user]=c.userid    ");
            insert.Append("  left join inpatient d on a.ipdno=d.ipdno    ");
            insert.Append("  left join member e on d.hospid=e.hospid    ");
            insert.Append("  left join ac_code f on a.pt_code=F.ac_code    ");
            insert.Append("  left join ac_code g on a.ac_code=g.ac_code    ");
            insert.Append("  left join calendar h on a.bank_date=h.ad_date    ");
            insert.Append("  left join cmplist i on a.comp_code=i.compcode    ");
            insert.Append("  left join replist J on a.rep_code=J.rep_code    ");
            insert.Append("  left join product_division k on a.div_id=k.div_id    ");
            insert.Append("  where a.ipd=1    ");
            insert.Append("  and    ");
            insert.Append("  a.firm= case when @firm=0 then a.firm else @firm end   ");
            insert.Append("   and a.paytype=(case when @pay_type = 'ALL' then a.paytype when @pay_type = 'CASH' then 0 when @pay_type = 'CHEQUE' then 1 END)   ");
            insert.Append("  and ((a.ddate between @init and @final and @ddate =1)   ");
            insert.Append("   or (a.r_no between @rninit and @rnfinal and @ddate =0))   ");
            // Applies the same orgid rule as the outpatient branch, here tested against the member
            // found through the inpatient record.
            insert.Append("  and case when @orgid>0 then e.orgid else 1 end =case when @orgid > 0 then @orgid else 1  end    ");
            insert.Append("  order by a.ddate, a.r_no   ");
            insert.Append("  commit transaction   ");
            insert.Append("      end try    ");
            // On any error, the message is raised again at severity 16 so the caller receives it.
            // The transaction is then rolled back, undoing the delete as well as any partial
            // insert.
            insert.Append("     begin catch    ");
            insert.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            insert.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            insert.Append("    ");
            insert.Append("     raiserror(@err_msg,16,1)   ");
            insert.Append("         rollback transaction   ");
            insert.Append("        ");
            insert.Append("             end catch   ");
            insert.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(insert.ToString(), null);
                SharedModify.PostModifyLog("sp_CashReceiptBookInsert", 1, "Success", "api/CashReceiptBookInsert", 896);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_CashReceiptBookInsert", 0, exp.Message, "api/CashReceiptBookInsert", 896);
            }
        }

        public void CashReceiptBookSummary()
        {
            System.Text.StringBuilder summary = new System.Text.StringBuilder();
            summary.Append("    ");
            summary.Append("    ");
            summary.Append("  create  proc sp_CashReceiptBookSummary @search varchar(30), @userid int, @login_id int, @session_id int   ");
            summary.Append("  as   ");
            summary.Append("  begin   ");
            summary.Append("  select 1 as sn, comp_code, compname, bs_bank_date, DDATE, 0 as age, fy, r_no, pt_code, amount, discount, tds, amount+discount+isnull(tds,0) as net, vr_no, naration, [user], firm, vr_type, billtime, docno, ipd, bs_date,    ");
            summary.Append("  username, particular, acname, due, paytype, ledger_posting, bank_name, cheque_no, rep_code, repname, div_id, division_name  from tRbook where particular like '%'+@search+'%' and userid = @userid and login_id = @login_id and session_id = @session_id   ");
            summary.Append("  order by ddate, r_no, sn    ");
            summary.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(summary.ToString(), null);
                SharedModify.PostModifyLog("sp_CashReceiptBookSummary", 1, "Success", "api/CashReceiptBookSummary", 896);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_CashReceiptBookSummary", 0, exp.Message, "api/CashReceiptBookSummary", 896);
            }
        }

        /// <summary>
        /// Creates the procedure that totals the same row set as sp_CashReceiptBookSummary,
        /// treating a NULL tds as 0. For example, amounts 500 and 300 with discounts 0 and 20 give
        /// amount 800, discount 20, tds 0 and net 820. With no matching rows it returns one row of
        /// NULL sums.
        /// </summary>
        public void CashReceiptBookSum()
        {
            System.Text.StringBuilder sum = new System.Text.StringBuilder();
            sum.Append("    ");
            sum.Append("  create  proc sp_CashReceiptBookSum @search varchar(30), @userid int, @login_id int, @session_id int   ");
            sum.Append("  as   ");
            sum.Append("  begin   ");
            sum.Append("   select sum(a.amount) as amount, sum(a.discount) as discount, sum( isnull(a.tds,0) ) as tds, sum(a.amount+a.discount+isnull(a.tds,0)) as net    ");
            sum.Append("  from trbook a  where particular like '%'+@search+'%' and userid = @userid and login_id = @login_id and session_id = @session_id   ");
            sum.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sum.ToString(), null);
                SharedModify.PostModifyLog("sp_CashReceiptBookSum", 1, "Success", "api/CashReceiptBookSum", 896);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_CashReceiptBookSum", 0, exp.Message, "api/CashReceiptBookSum", 896);
            }
        }
    }
}
