/*
 * Sets up a per-session consumption report over pharmacy sales and returns on SQL Server. It
 * creates a scratch table partyvsprod, a procedure that fills it, and two procedures that read it
 * back. sp_IPDConsumptionReportInsert replaces the caller's rows, tagging each with userid,
 * login_id and session_id. sp_IPDConsumptionReportSummary returns per-product totals and
 * sp_IPDConsumptionReportSum one row of grand totals, each reading only rows with those three
 * values. At run time, therefore, the insert procedure must be called first with the same three
 * values. In C#, DropProc must run before the create methods, since CREATE fails on an existing
 * name.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.InpatientSection
{
    public class IPDConsumptionReportModify
    {
        /// <summary>
        /// Each of the three drop batches has its own try, so a failure is printed and the
        /// remaining drops still run. This method never throws and writes no modify log.
        /// </summary>
        public void DropProc()
        {
            StringBuilder str_sql_drop = new StringBuilder();

            /* 1 sp_IPDConsumptionReportInsert */ 
            str_sql_drop.Append(" if exists (select name from sys.procedures ");
            str_sql_drop.Append(" where (name like '%sp_IPDConsumptionReportInsert%' ) ");
            str_sql_drop.Append(" ) ");
            str_sql_drop.Append(" begin ");
            str_sql_drop.Append(" drop proc sp_IPDConsumptionReportInsert   ");
            str_sql_drop.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drop.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }


            /* 2 sp_IPDConsumptionReportSummary */
            str_sql_drop.Clear();
            str_sql_drop.Append(" if exists (select name from sys.procedures ");
            str_sql_drop.Append(" where (name like '%sp_IPDConsumptionReportSummary%' ) ");
            str_sql_drop.Append(" ) ");
            str_sql_drop.Append(" begin ");
            str_sql_drop.Append(" drop proc sp_IPDConsumptionReportSummary   ");
            str_sql_drop.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drop.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }

            /* 3 sp_IPDConsumptionReportSum */
            str_sql_drop.Clear();
            str_sql_drop.Append(" if exists (select name from sys.procedures ");
            str_sql_drop.Append(" where (name like '%sp_IPDConsumptionReportSum%' ) ");
            str_sql_drop.Append(" ) ");
            str_sql_drop.Append(" begin ");
            str_sql_drop.Append(" drop proc sp_IPDConsumptionReportSum   ");
            str_sql_drop.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drop.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }
        }

        /// <summary>
        /// The script is a CREATE TABLE, so it succeeds only once. When partyvsprod already exists
        /// the server raises an error, which is printed and swallowed. No modify log entry is
        /// written in either case.
        /// </summary>
        public void AlterPartyvsprod()
        {
            StringBuilder str_sql_alter_pvp = new StringBuilder();

            str_sql_alter_pvp.Append(" CREATE TABLE partyvsprod( ");
            str_sql_alter_pvp.Append(" 	[sn] [int] identity(1,1), ");
            // compcode and compname are not in the insert procedure's column list, so rows written
            // by it keep NULL in both.
            str_sql_alter_pvp.Append(" 	[compcode] [int] NULL, ");
            str_sql_alter_pvp.Append(" 	[compname] [varchar](100) NULL, ");
            str_sql_alter_pvp.Append(" 	[md_code] [int] NULL, ");
            str_sql_alter_pvp.Append(" 	[prodname] [varchar](100) NULL, ");
            str_sql_alter_pvp.Append(" 	[sqty] [int] NULL, ");
            str_sql_alter_pvp.Append(" 	[samount] numeric(16,2) NULL, ");
            str_sql_alter_pvp.Append(" 	[sfree] [int] NULL, ");
            str_sql_alter_pvp.Append(" 	[fvalue] numeric(16,2) NULL, ");
            str_sql_alter_pvp.Append(" 	[rqty] [int] NULL, ");
            str_sql_alter_pvp.Append(" 	[ramount] numeric(16,2) NULL, ");
            str_sql_alter_pvp.Append(" 	[copay] numeric(16,2) NULL, ");
            // userid, login_id and session_id together mark which session a row belongs to. Every
            // procedure in this file deletes or reads by all three.
            str_sql_alter_pvp.Append(" 	userid int, ");
            str_sql_alter_pvp.Append(" 	login_id int, ");
            str_sql_alter_pvp.Append(" 	session_id int ");
            str_sql_alter_pvp.Append(" ) ");
            str_sql_alter_pvp.Append(" ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_alter_pvp.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }
        }

        public void IPDConsumptionReportInsert() 
        {
            StringBuilder str_sql_in = new StringBuilder();

            // @ipd, @opd and @member choose whose invoices count: an in-patient by @ipdno, or an
            // out-patient or member by @hospid. Several flags may be set, and their matches are
            // combined with OR. @payment_mode must be 'ALL', 'CREDIT' or 'CASH'. Any other value
            // matches no line, and a run then only clears the caller's rows.
            str_sql_in.Append(" CREATE proc sp_IPDConsumptionReportInsert @periodic bit, @init datetime, @final datetime, @ipd bit, @ipdno int, @opd bit, @hospid int, @member bit, @payment_mode varchar(6),@userid int, @login_id int,@session_id int ");
            str_sql_in.Append(" as ");
            str_sql_in.Append(" begin ");
            str_sql_in.Append(" begin try  ");
            str_sql_in.Append(" begin transaction ");
            str_sql_in.Append(" ");
            // Deleting the caller's previous rows first makes each run replace the last report
            // instead of adding to it. The delete is inside the transaction, so if an insert fails
            // it is rolled back and the old rows survive.
            str_sql_in.Append(" delete from partyvsprod where userid = @userid and login_id=@login_id and session_id = @session_id ");
            str_sql_in.Append(" ");
            // Four SELECTs joined by UNION ALL feed this insert: Salrec and IPD_Salrec sales, then
            // Salretu and ipd_Salretu returns. Each branch groups by product, so one product can
            // get up to four rows, which the reader procedures add together.
            str_sql_in.Append(" insert into partyvsprod(md_code, prodname, sqty, samount, sfree, fvalue, rqty, ramount, copay, userid, login_id, session_id) ");
            str_sql_in.Append(" select a.md_code,b.prodname, ");
            str_sql_in.Append("  sum(a.qty) as Sqty, ");
            // SAmount is the discounted line value plus VAT on that value. For qty 2, rate 50,
            // disco 10 and VAT 13, the line is 100 - 10 = 90, plus 90*13/100 = 11.7, giving 101.7.
            str_sql_in.Append("  SUM( (a.QTY*a.RATE)-(a.QTY*a.RATE*a.DISCO/100) + (((a.qty*a.rate)-(a.qty*a.rate*a.disco/100))*a.VAT/100)  ) as SAmount, ");
            str_sql_in.Append("  sum(a.Free) as sFree, ");
            // Free units are valued at the sale rate without discount or VAT; for example, 3 free
            // at rate 50 gives 150.
            str_sql_in.Append("  sum(a.Free*a.rate) as FValue, ");
            str_sql_in.Append("  0 as Rqty, ");
            str_sql_in.Append("  0 as RAmount ");
            // copay counts only when the header's ssf_pc is above zero, and is the line value less
            // ssf_pc percent of it: qty 2, rate 50 and ssf_pc 80 give 100 - 80 = 20. The header
            // comes through a LEFT JOIN, so a line without a header row contributes 0.
            str_sql_in.Append("  , sum(  CASE WHEN d.ssf_pc>0 THEN (a.qty*a.rate)-( ((a.qty*a.rate))*d.ssf_pc/100 ) ELSE 0 END ) as copay, @userid, @login_id,@session_id ");
            str_sql_in.Append("  from Salrec a left join drug b on a.md_code=b.md_code left join sales d on a.inv_no=d.inv_no ");
            str_sql_in.Append("  where ");
            str_sql_in.Append("   a.inv_no in (select inv_no from sales where (@ipd = 1  and ipd=@ipd and ipdno=@ipdno) or (@opd = 1 and opd=@opd and hospid=@hospid) or (@member = 1 and [member]=@member and hospid=@hospid)) ");
            str_sql_in.Append("     and ( ");
            str_sql_in.Append(" 	@payment_mode = 'ALL' ");
            // For sales lines, CREDIT keeps salestype SR and CASH keeps SC. The return branches
            // below match CREDIT on UR or XD and CASH on VR or YD.
            str_sql_in.Append("     or (@payment_mode = 'CREDIT' and a.salestype = 'SR') ");
            str_sql_in.Append("     or (@payment_mode = 'CASH' and a.salestype = 'SC') ");
            str_sql_in.Append("   ) ");
            // With @periodic 0 the dates are ignored. Otherwise BETWEEN includes both ends, so if
            // @final is at midnight, lines stamped later that same day are left out.
            str_sql_in.Append("   and ( @periodic = 0 or (a.ddate between @init and @final )) ");
            str_sql_in.Append("  group by a.md_code,b.prodname ");
            str_sql_in.Append(" ");
            str_sql_in.Append("  union all ");
            str_sql_in.Append("  select a.md_code,b.prodname, ");
            str_sql_in.Append("  sum(a.qty) as Sqty, ");
            str_sql_in.Append("  SUM( (a.QTY*a.RATE)-(a.QTY*a.RATE*a.DISCO/100)+ (((a.qty*a.rate)-(a.qty*a.rate*a.disco/100))*a.VAT/100)  ) as SAmount, ");
            str_sql_in.Append("  sum(a.Free) as sFree, ");
            str_sql_in.Append("  sum(a.Free*a.rate) as FValue, ");
            str_sql_in.Append("  0 as Rqty, ");
            str_sql_in.Append("  0 as RAmount , 0 as copay, @userid, @login_id,@session_id  ");
            // This branch joins drug as an inner join, so a line whose md_code has no drug row is
            // dropped. The Salrec branch instead keeps such a line with a NULL prodname.
            // In-patient branches always write copay as 0.
            str_sql_in.Append("  from IPD_Salrec a ,drug b ");
            str_sql_in.Append("  where ");
            str_sql_in.Append("  a.md_code=b.md_code ");
            str_sql_in.Append("  and a.inv_no in (select inv_no from ipd_sales where (@ipd = 1  and ipd=@ipd and ipdno=@ipdno) or (@opd = 1 and opd=@opd and hospid=@hospid)  or (@member = 1 and [member]=@member and hospid=@hospid)) ");
            str_sql_in.Append("     and ( ");
            str_sql_in.Append(" 	@payment_mode = 'ALL' ");
            str_sql_in.Append("     or (@payment_mode = 'CREDIT' and a.salestype = 'SR') ");
            str_sql_in.Append("     or (@payment_mode = 'CASH' and a.salestype = 'SC') ");
            str_sql_in.Append("   ) ");
            str_sql_in.Append("   and ( @periodic = 0 or (a.ddate between @init and @final )) ");
            str_sql_in.Append("  group by a.md_code,b.prodname ");
            str_sql_in.Append(" ");
            str_sql_in.Append("  union all ");
            str_sql_in.Append("  select a.md_code,b.prodname, ");
            str_sql_in.Append("  0 as Sqty, ");
            str_sql_in.Append("  0 as SAmount, ");
            str_sql_in.Append("  0 as sFree, ");
            str_sql_in.Append("  0 as FValue, ");
            // Returned quantity counts paid and free units together; for example, 4 returned plus
            // 1 free gives Rqty 5. Sale columns stay 0 in return rows.
            str_sql_in.Append("  sum(a.qty+a.free)as Rqty, ");
            str_sql_in.Append("  SUM( ( a.QTY*a.RATE)-(a.QTY*a.RATE*a.DISC/100) + (((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.VAT/100)  )  as RAmount ");
            // Return copay uses the sales formula with ssf_pc from the credit-note header, but
            // negated, so it lowers the session's copay total.
            str_sql_in.Append("  , -sum(  CASE WHEN d.ssf_pc>0 THEN (a.qty*a.rate)-( ((a.qty*a.rate))*d.ssf_pc/100 ) ELSE 0 END ) as copay, @userid, @login_id,@session_id  ");
            str_sql_in.Append("  from Salretu a left join drug b on a.md_code=b.md_code left join crnote d on a.inv_no=d.cr_no ");
            str_sql_in.Append("  where ");
            str_sql_in.Append("    a.inv_no in (select cr_no from crnote where (@ipd = 1  and ipd=@ipd and ipdno=@ipdno) or (@opd = 1 and opd=@opd and hospid=@hospid) or (@member = 1 and [member]=@member and hospid=@hospid)) ");
            str_sql_in.Append("   and ( ");
            str_sql_in.Append(" 	@payment_mode = 'ALL' ");
            str_sql_in.Append("     or (@payment_mode = 'CREDIT' and a.salestype in ('UR', 'XD')) ");
            str_sql_in.Append("     or (@payment_mode = 'CASH' and a.salestype in ('VR','YD')) ");
            str_sql_in.Append("   ) ");
            str_sql_in.Append("   and ( @periodic = 0 or (a.ddate between @init and @final )) ");
            str_sql_in.Append("  group by a.md_code,b.prodname ");
            str_sql_in.Append("  ");
            str_sql_in.Append("  union all ");
            str_sql_in.Append("  select a.md_code,b.prodname, ");
            str_sql_in.Append("  0 as Sqty, ");
            str_sql_in.Append("  0 as SAmount, ");
            str_sql_in.Append("  0 as sFree, ");
            str_sql_in.Append("  0 as FValue, ");
            str_sql_in.Append("  sum(a.qty+a.free)as Rqty, ");
            str_sql_in.Append("  SUM( ( a.QTY*a.RATE)-(a.QTY*a.RATE*a.DISC/100) + (((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.VAT/100)  )  as RAmount, 0 as copay, @userid, @login_id,@session_id  ");
            str_sql_in.Append("  from ipd_Salretu a, drug b ");
            str_sql_in.Append("  where ");
            str_sql_in.Append("  a.md_code=b.md_code ");
            str_sql_in.Append("  and a.inv_no in (select cr_no from ipd_crnote where (@ipd = 1  and ipd=@ipd and ipdno=@ipdno) or (@opd = 1 and opd=@opd and hospid=@hospid) or (@member = 1 and [member]=@member and hospid=@hospid)) ");
            str_sql_in.Append("    and ( ");
            str_sql_in.Append(" 	@payment_mode = 'ALL' ");
            str_sql_in.Append("     or (@payment_mode = 'CREDIT' and a.salestype in ('UR', 'XD')) ");
            str_sql_in.Append("     or (@payment_mode = 'CASH' and a.salestype in ('VR','YD')) ");
            str_sql_in.Append("   ) ");
            str_sql_in.Append("   and ( @periodic = 0 or (a.ddate between @init and @final )) ");
            str_sql_in.Append("  group by a.md_code,b.prodname ");
            str_sql_in.Append(" ");
            str_sql_in.Append(" commit transaction ");
            str_sql_in.Append(" end try ");
            str_sql_in.Append(" begin catch ");
            str_sql_in.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            str_sql_in.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() ");
            // RAISERROR at severity 16 passes the message on without ending the batch. The
            // ROLLBACK below therefore still undoes both the delete and the inserts.
            str_sql_in.Append("     raiserror(@err_msg,16,1) ");
            str_sql_in.Append("         rollback transaction ");
            str_sql_in.Append(" end catch ");
            str_sql_in.Append(" end ");
            str_sql_in.Append(" ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_in.ToString());

                SharedModify.PostModifyLog("sp_IPDConsumptionReportInsert", 1, "Success", "api/IPDConsumptionReportInsert", 867);
            }
            catch (Exception ex) {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_IPDConsumptionReportInsert", 0, ex.Message, "api/IPDConsumptionReportInsert", 867);
            } 
        }



        /// <summary>
        /// Creates the reader that merges the rows per product written by
        /// sp_IPDConsumptionReportInsert into one line per product, ordered by product name.
        /// </summary>
        public void IPDConsumptionReportSummary()
        {
            StringBuilder str_sql_ipd_p = new StringBuilder();

            str_sql_ipd_p.Append(" ");
            str_sql_ipd_p.Append(" create  proc sp_IPDConsumptionReportSummary @userid int, @login_id int,@session_id int ");
            str_sql_ipd_p.Append(" as ");
            str_sql_ipd_p.Append(" begin ");
            str_sql_ipd_p.Append(" select md_code, prodname, sum(sqty) as ssqty, sum(samount) as ssamount, sum(sfree) as ssfree, ");
            // nQty is net units, sold plus free less returned: 10 sold, 2 free and 3 returned give
            // 9. net is the money counterpart: SAmount plus free value less return amount.
            str_sql_ipd_p.Append(" sum(fvalue) as ffvalue, sum(rqty) as rrqty, sum(sqty+sfree-rqty) as nQty, sum(ramount) as rramount, ");
            str_sql_ipd_p.Append(" sum(samount+fvalue-ramount) as net, ");
            // Retu_Per passes returned units and sold-plus-free units to dbo.safeDivide and
            // multiplies the result by 100.
            str_sql_ipd_p.Append("   ( dbo.safeDivide(sum(rqty),sum(sqty+sfree))*100 )*1.00 as Retu_Per, SUM(COPAY) AS COPAY  ");
            str_sql_ipd_p.Append("  from ");
            // Only rows carrying the caller's userid, login_id and session_id are read. Rows left
            // by earlier runs or other sessions are ignored.
            str_sql_ipd_p.Append(" partyvsprod where userid = @userid and login_id=@login_id and session_id = @session_id Group by md_code, prodname ");
            str_sql_ipd_p.Append(" order by prodname ");
            str_sql_ipd_p.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_ipd_p.ToString());

                SharedModify.PostModifyLog("sp_IPDConsumptionReportSummary", 1, "Success", "api/IPDConsumptionReportSummary", 867);
            }
            catch (Exception ex) {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_IPDConsumptionReportSummary", 0, ex.Message, "api/IPDConsumptionReportSummary", 867);
            }
        }

        /// <summary>
        /// Creates the totals reader. It computes the same sums as the summary but without
        /// grouping, so it returns a single row for the caller's session. When the session has no
        /// rows, that row holds NULL in every column rather than zeros.
        /// </summary>
        public void IPDConsumptionReportSum()
        {
            StringBuilder str_sql_ipd_s = new StringBuilder();

            /* stored procedures for IPDConsumptionReportSum*/
            str_sql_ipd_s.Append(" create  proc sp_IPDConsumptionReportSum @userid int, @login_id int,@session_id int ");
            str_sql_ipd_s.Append(" as ");
            str_sql_ipd_s.Append(" begin ");
            str_sql_ipd_s.Append(" select sum(sqty) as ssqty, sum(samount) as ssamount, sum(sfree) as ssfree, ");
            str_sql_ipd_s.Append(" sum(fvalue) as ffvalue, sum(rqty) as rrqty, sum(sqty+sfree-rqty) as nQty, sum(ramount) as rramount, ");
            str_sql_ipd_s.Append(" sum(samount+fvalue-ramount) as net, sum(copay) as copay ");
            str_sql_ipd_s.Append(" from ");
            str_sql_ipd_s.Append(" partyvsprod ");
            str_sql_ipd_s.Append(" where userid = @userid and login_id=@login_id and session_id = @session_id ");
            str_sql_ipd_s.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_ipd_s.ToString());

                SharedModify.PostModifyLog("sp_IPDConsumptionReportSum", 1, "Success", "api/IPDConsumptionReportSum", 867);
            }
            catch (Exception ex) {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_IPDConsumptionReportSum", 0, ex.Message, "api/IPDConsumptionReportSum", 867);
            } 
        }
    }
}
