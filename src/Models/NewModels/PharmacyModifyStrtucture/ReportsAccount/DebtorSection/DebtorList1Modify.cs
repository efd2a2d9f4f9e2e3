/*
 * Installs the SQL Server objects behind a debtor report: two scratch tables and three stored
 * procedures, each sent as one text batch through DapperHelper.ExecuteSqlStatement. DropProc has
 * to run before the three procedure-creating methods, because CREATE PROC fails when the name
 * already exists. Every method catches its own exception and writes it to the console instead of
 * throwing. At run time sp_DebtorList1Insertion fills tledger and tsubled for one userid, login_id
 * and session_id. sp_DebtorList1Summary and sp_DebtorList1Sum then read back only the tsubled rows
 * carrying that same triple.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsAccount.DebtorSection
{
    public class DebtorList1Modify
    {
        /// <summary>
        /// Removes each of the three procedures if sys.procedures holds a name containing its text,
        /// so the create methods can run again. Each drop is tried on its own, so one failure does
        /// not stop the other two.
        /// </summary>
        public void DropProc()
        {
            var sql = new StringBuilder();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_DebtorList1Insertion%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_DebtorList1Insertion   ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            // The builder is reused, and Clear empties it so the next batch does not carry the
            // previous statement.
            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_DebtorList1Summary%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_DebtorList1Summary   ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_DebtorList1Sum%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_DebtorList1Sum   ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }


        /// <summary>
        /// Creates the per-session summary table that sp_DebtorList1Insertion fills and the two
        /// read procedures query. If the table already exists, the CREATE fails, only the message
        /// is printed and the existing table is left as it is.
        /// </summary>
        public void tSubledCreate()
        {
            var sql = new StringBuilder();

            sql.Append(" CREATE TABLE tsubled ");
            sql.Append("   ( ");
            sql.Append("      sect_code  int, ");
            sql.Append("      sector     VARCHAR(100), ");
            sql.Append("      ac_code    int, ");
            sql.Append("      particular VARCHAR(100), ");
            sql.Append("      opening    numeric(16,2), ");
            sql.Append("      open1      numeric(16,2), ");
            sql.Append("      debit      numeric(16,2), ");
            sql.Append("      credit     numeric(16,2), ");
            sql.Append("      bal        numeric(16,2), ");
            sql.Append("      balance    numeric(16,2), ");
            sql.Append(" \t userid int, ");
            sql.Append(" \t login_id int, ");
            sql.Append(" \t session_id int ");
            sql.Append("   )  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }
        }


        /// <summary>
        /// Creates tledger, a per-session copy of the ledger columns the insertion procedure
        /// selects. The added userid, login_id and session_id keep concurrent users' rows apart.
        /// </summary>
        public void tledgerCreate()
        {
            var sql = new StringBuilder();

            sql.Append(" CREATE TABLE tledger( ");
            sql.Append(" \tsn int, ");
            sql.Append(" \t[FIRM] [int] NULL, ");
            sql.Append(" \t[AC_CODE] [int] NULL, ");
            sql.Append(" \t[DDATE1] [datetime] NULL, ");
            sql.Append(" \t[DDATE] [datetime] NULL, ");
            sql.Append(" \t[VR_NO1] [varchar](50) NULL, ");
            sql.Append(" \t[VR_TYPE] [varchar](50) NULL, ");
            sql.Append(" \t[INV_NO1] [varchar](50) NULL, ");
            sql.Append(" \t[NARATION] [varchar](200) NULL, ");
            sql.Append(" \t[DEBIT] [numeric](16, 2) NULL, ");
            sql.Append(" \t[CREDIT] [numeric](16, 2) NULL, ");
            sql.Append(" \t[VR_NO] [varchar](11) NULL, ");
            sql.Append(" \t[INV_NO] [varchar](11) NULL, ");
            sql.Append(" \t[ac_code1] [int] NULL, ");
            sql.Append(" \t[PLID] [int] NULL, ");
            sql.Append(" \t[new] [varchar](11) NULL, ");
            sql.Append(" \t[DP_ID] [int] NULL, ");
            sql.Append(" \t[DIV_CODE] [int] NULL, ");
            sql.Append(" \t[sbled_code] [int] NULL, ");
            // id is NOT NULL, so a ledger row with a null id makes the copy into tledger fail and
            // the whole insertion transaction roll back.
            sql.Append(" \t[id] [int] NOT NULL, ");
            sql.Append(" \t[nepali_naration] [varchar](200) NULL, ");
            sql.Append(" \t[fc_debit] [numeric](12, 2) NULL, ");
            sql.Append(" \t[fc_credit] [numeric](12, 2) NULL, ");
            sql.Append(" \tuserid int, ");
            sql.Append(" \tlogin_id int, ");
            sql.Append(" \tsession_id int ");
            sql.Append(" ) ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Creates sp_DebtorList1Insertion and logs the outcome with SharedModify.PostModifyLog:
        /// status 1 with "Success", or 0 with the exception message.
        /// </summary>
        public void DebtorList1Insertion()
        {
            var sql = new StringBuilder();

            sql.Append("    ");
            // @init and @final bound the period, and @sect_code, @sb_code and @gr_code of 0 mean
            // no filter. @group picks whether @sb_code (0) or @gr_code (1) selects accounts, and
            // @inc_opbal decides whether Opening carries a value.
            sql.Append(" CREATE proc sp_DebtorList1Insertion @init datetime, @final datetime, @sect_code int,@gr_code int,@sb_code int,@group int, @inc_opbal bit, @userid int, @login_id int, @session_id int   ");
            sql.Append(" as   ");
            sql.Append(" begin   ");
            sql.Append(" begin try    ");
            sql.Append(" begin transaction   ");
            sql.Append("    ");
            // Clearing only this session's rows first makes a rerun replace, rather than add to,
            // the previous result for the same triple.
            sql.Append(" delete from tledger where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            sql.Append(" delete from tsubled where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            sql.Append("    ");
            sql.Append(" insert into tledger   ");
            // Every ledger row is copied, unfiltered by date or account, and stamped with the
            // session triple. The later subqueries read this copy instead of ledger.
            sql.Append(" select sn, firm, ac_code, ddate1, ddate, vr_no1, vr_type, inv_no1, naration, debit, credit, vr_no, inv_no,ac_code1, plid, new, dp_id, div_code, sbled_code, id, nepali_naration, fc_debit, fc_credit,  @userid, @login_id, @session_id from ledger   ");
            sql.Append("    ");
            sql.Append(" insert into  tsubled   ");
            sql.Append(" select  a.sect_code, g.sector, a.Ac_code, a.Particular ,    ");
            // When @inc_opbal is 1, Opening is the account's op_bal total plus its net debit minus
            // credit dated before @init, each defaulting to 0.00 when no row exists. When
            // @inc_opbal is 0, Opening is 0, and the literal zeros that follow fill open1 and bal.
            sql.Append("  case when @inc_opbal = 1 then (isnull((select sum(b.balance) from op_bal b where b.ac_code=a.ac_code    ");
            sql.Append("  group by b.ac_code), 0.00)+    ");
            sql.Append("  isnull((select sum(c.debit-c.credit) from tledger c where c.ac_code=a.ac_code and c.ddate<@init and   c.userid=@userid and c.login_id=@login_id and c.session_id=@session_id   ");
            sql.Append("  group by c.ac_code),0.00)) else 0 end  as Opening ,   ");
            sql.Append("  0,   ");
            // debit and credit sum only the joined tledger rows dated from @init to @final
            // inclusive. An account with none gets 0.00, because isnull replaces the null sum.
            sql.Append("   isnull(sum(f.debit),0.00) as debit,    ");
            sql.Append("  isnull(sum(f.Credit),0.00) as Credit,   ");
            sql.Append("  0,   ");
            // Balance always adds the op_bal total and the pre-period movement, whatever
            // @inc_opbal is, then the period's net. Example: op_bal 500, net 200 before @init, and
            // period debit 300 and credit 100 give Opening 700 (or 0 without @inc_opbal) and
            // Balance 500+200+200 = 900.
            sql.Append("  (isnull((select sum(d.balance) from op_bal d where d.ac_code=a.ac_code    ");
            sql.Append("  group by d.ac_code), 0.00)+    ");
            sql.Append("  isnull((select sum(e.debit-e.credit) from tledger e where e.ac_code=a.ac_code and e.ddate<@init  and e.userid=@userid and e.login_id=@login_id and e.session_id=@session_id   ");
            sql.Append("  group by e.ac_code),0.00)+    ");
            sql.Append("  isnull(sum(f.debit-f.credit),0.00) ) as Balance,   ");
            sql.Append("  @userid , @login_id , @session_id    ");
            sql.Append("       ");
            // The date and session conditions sit in the ON clause rather than in WHERE, so
            // accounts with no movement in the period still produce a row.
            sql.Append("  from ac_code a left join  tledger f on ( a.ac_code=f.ac_code and f.ddate between @init and @final  and f.userid=@userid and f.login_id=@login_id and f.session_id=@session_id   ");
            sql.Append("  )    ");
            sql.Append("  left join sector g on a.sect_code=g.sect_code    ");
            sql.Append("  where    ");
            // With @group 0, accounts are matched on sb_code; with @group 1, on gr_code. A code of
            // 0 compares the column with itself, which keeps every account whose code is not null.
            sql.Append("  ((a.sb_code = case when @sb_code = 0 then a.sb_code else @sb_code end and @group = 0 )or(a.gr_code = case when @gr_code = 0 then a.gr_code else @gr_code end and @group = 1))   ");
            sql.Append("   and a.sect_code=case when @sect_code = 0 then a.sect_code else @sect_code end   ");
            sql.Append("  group by a.ac_code, a.particular, a.sect_code, g.sector    ");
            sql.Append("    ");
            sql.Append(" commit transaction   ");
            sql.Append(" end try    ");
            // The handler re-raises the captured message at severity 16 and rolls back, so none of
            // this call's deletes and inserts persist and the caller receives the error.
            sql.Append(" begin catch    ");
            sql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sql.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sql.Append("    ");
            sql.Append("     raiserror(@err_msg,16,1)   ");
            sql.Append("         rollback transaction   ");
            sql.Append("             end catch   ");
            sql.Append(" end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_DebtorList1Insertion", 1, "Success", "api/DebtorList1Insert", 999);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebtorList1Insertion", 0, e.Message, "api/DebtorList1Insert", 999);
            }

        }


        /// <summary>
        /// Creates sp_DebtorList1Summary, which only reads rows already written to tsubled for the
        /// given session triple.
        /// </summary>
        public void DebtorList1Summary()
        {
            var sql = new StringBuilder();

            sql.Append("    ");
            sql.Append(" CREATE proc sp_DebtorList1Summary @hide_zerobal bit, @userid int, @login_id int, @session_id int   ");
            sql.Append(" as begin   ");
            // @hide_zerobal 0 keeps rows with a nonzero Opening, debit or credit; 1 keeps rows
            // with a nonzero balance instead. Example: a row with Opening 0 (from @inc_opbal 0),
            // no movement and balance 50 from op_bal is hidden under 0 and shown under 1.
            sql.Append(" select * from tsubled where (( @hide_zerobal = 0 and (Opening<>0 or DEBIT<>0 or CREDIT<>0)) or (@hide_zerobal = 1 and balance<>0)) and userid = @userid and login_id = @login_id and session_id = @session_id  order by sect_code, ac_code    ");
            sql.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_DebtorList1Summary", 1, "Success", "api/DebtorList1Summary", 999);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebtorList1Summary", 0, e.Message, "api/DebtorList1Summary", 999);
            }
        }


        /// <summary>
        /// Creates sp_DebtorList1Sum, which returns one row of column totals over the same
        /// session's tsubled rows. The totals are null when the session has no rows.
        /// </summary>
        public void DebtorList1Sum()
        {
            var sql = new StringBuilder();

            sql.Append(" create proc sp_DebtorList1Sum @userid int, @login_id int, @session_id int   ");
            sql.Append(" as   ");
            sql.Append(" begin   ");
            sql.Append(" select sum(opening) as opening, sum(open1) as open1, sum(debit) as debit, sum(credit) as credit, sum(bal) as bal, sum(balance) as balance from tsubled where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            sql.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_DebtorList1Sum", 1, "Success", "api/DebtorList1Sum", 999);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebtorList1Sum", 0, e.Message, "api/DebtorList1Sum", 999);
            }
        }
    }
}
