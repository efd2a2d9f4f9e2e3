/*
 * Builds a two-step per-user cash summary in SQL Server. tempUserCashCol creates a shared work
 * table. sp_UserwiseCashSummaryInsert fills it with one row per active user for a date range and
 * firm, tagging each row with @new_userid, @login_id and @session_id. sp_UserwiseCashSummarySum
 * reads back the rows with that same tag and appends a total row, so the insert must run before
 * the sum for a given tag, and the tag keeps separate report runs apart in the shared table.
 * DropProc removes earlier procedure versions so the CREATE PROC batches can run, and creation
 * results are logged through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment
{
    public class UserwiseCashSummarySelectModify
    {
        /// <summary>
        /// Drops both procedures so the CREATE PROC batches below can run again.
        /// </summary>
        public void DropProc()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(" if exists (select name from sys.procedures ");
            // LIKE with surrounding wildcards matches any procedure whose name contains this text,
            // while the DROP that follows names the procedure exactly.
            builder.Append(" where (name like '%sp_UserwiseCashSummaryInsert%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_UserwiseCashSummaryInsert   ");
            builder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Emptying the builder keeps the first DROP batch out of the second; each batch has
            // its own try block, so one failing does not stop the other.
            builder.Clear();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_UserwiseCashSummarySum%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_UserwiseCashSummarySum   ");
            builder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }

        /// <summary>
        /// Creates the work table without an existence check; if the table is already there, the
        /// CREATE fails, the error only goes to the console, and the existing table and its rows
        /// are left unchanged.
        /// </summary>
        public void tempUserCashCol()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(" CREATE TABLE [dbo].[tempUserCashCol]( ");
            builder.Append(" \t[userid] [smallint] NOT NULL, ");
            builder.Append(" \t[username] [varchar](50) NULL, ");
            // cash_received and handover are numeric(38,2) and the other amounts are float; Card
            // and net are the only amount columns that accept NULL.
            builder.Append(" \t[cash_received] [numeric](38, 2) NOT NULL, ");
            builder.Append(" \t[sales] [float] NOT NULL, ");
            builder.Append(" \t[Card] [float] NULL, ");
            builder.Append(" \t[receipt] [float] NOT NULL, ");
            builder.Append(" \t[DrNote] [float] NOT NULL, ");
            builder.Append(" \t[CashIn] [float] NOT NULL, ");
            builder.Append(" \t[Rsales] [float] NOT NULL, ");
            builder.Append(" \t[CashOut] [float] NOT NULL, ");
            builder.Append(" \t[CrNote] [float] NOT NULL, ");
            builder.Append(" \t[purch] [float] NOT NULL, ");
            builder.Append(" \t[net] [float] NULL, ");
            builder.Append(" \t[handover] [numeric](38, 2) NOT NULL, ");
            // These three columns hold the run tag that keeps one report run's rows separate from
            // another's.
            builder.Append(" \tnew_userid int, ");
            builder.Append(" \tlogin_id int, ");
            builder.Append(" \tsession_id int ");
            builder.Append(" ); ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the fill procedure; it takes the date range, a firm filter (0 means all firms)
        /// and the run tag, and it writes rows instead of returning them.
        /// </summary>
        public void UserwiseCashSummaryInsert()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("    ");
            builder.Append("  CREATE proc sp_UserwiseCashSummaryInsert @init datetime, @final datetime, @firm int, @new_userid int,@login_id int,@session_id int   ");
            builder.Append(" as   ");
            builder.Append(" begin   ");
            // The delete and the insert share one transaction; on an error the catch block rolls
            // both back, so the tag's earlier rows are not left half replaced.
            builder.Append(" begin try    ");
            builder.Append("  begin transaction   ");
            builder.Append("  declare @ac_code int;   ");
            // @ac_code selects the ledger account used by the receipt, DrNote, CashIn, CashOut,
            // CrNote and purchase filters; if no config row has item CASHONHAND, it stays NULL and
            // every equality test against it matches nothing.
            builder.Append("  select @ac_code = value from config where item='CASHONHAND'    ");
            // Deleting the tag's earlier rows first means a rerun with the same tag replaces its
            // rows instead of duplicating them.
            builder.Append(" delete from tempUserCashCol where new_userid=@new_userid and login_id=@login_id and session_id=@session_id   ");
            builder.Append(" insert into  tempUserCashCol   ");
            // Each amount column is a correlated subquery for the outer user a; ISNULL(...,0)
            // turns a source with no matching rows into 0 for that user.
            builder.Append(" select a.userid, a.username,    ");
            builder.Append("  isnull( (select sum( cash_received ) as cash_received from cashhandover where a.userid=[entry_userid] and entry_date between @init and @final   ");
            // With @firm=0 this reduces to firm=firm, which passes every row except those with a
            // NULL firm; any other value keeps only that firm. The same test recurs in the
            // subqueries below.
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [entry_userid] ),0) as cash_received,    ");
            // Sums SC sales rows net of discount, extra, roundoff and the card portion, plus VAT
            // and freight; for example amount 100, discount 5, extra 0, vat 13, freight 0,
            // roundoff 0.5 and card 20 give 87.5.
            builder.Append("  isnull( (select sum(amount-discount-extra+vat+freight-ISNULL(ROUNDOFF,0)-isnull(card,0) ) from sales where salestype='SC' and a.userid=[user] and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0) as sales,    ");
            // Card adds the card portion of SC sales to the rbook amounts whose p_type is Card;
            // each part has its own ISNULL, so either source may be empty.
            builder.Append("  isnull( (select sum(isnull(card,0) ) from sales where isnull(card,0)<>0 and salestype='SC' and a.userid=[user] and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0) +    ");
            builder.Append("  isnull( (select sum(amount) from rbook where a.userid=[user] and ddate between @init and @final   ");
            builder.Append("  and p_type='Card'    ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end     ");
            builder.Append("  group by [user]),0) as Card,    ");
            builder.Append("  isnull( (select sum(amount) from rbook where a.userid=[user] and ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end     ");
            builder.Append("  group by [user]),0) as receipt,    ");
            builder.Append("  isnull( (select sum(amount) from drnote where a.userid=[user] and ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end     ");
            builder.Append("  group by [user]),0) as DrNote,    ");
            // CashIn and CashOut filter jbook by the account alone and match the user through
            // [userid], whereas the other sources use [user].
            builder.Append("  isnull( (select sum(debit) from jbook where ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  and [userid]=a.userid group by [userid] ),0) as CashIn,    ");
            // Rsales takes CRNOTE rows of type YD or VR, adding the card charge and card free
            // amounts, with NULLs read as 0.
            builder.Append("  isnull( (select sum(amount-discount+vat+isnull(cc_charge,0)+isnull(cc_free,0)-ISNULL(ROUNDOFF,0) ) from CRNOTE where (salestype='YD' or salestype='VR') and a.userid=[user] and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end     ");
            builder.Append("  group by [user]),0) as Rsales,    ");
            builder.Append("  isnull( (select sum(credit) from jbook where ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  and [userid]=a.userid group by [userid] ),0) as CashOut,    ");
            builder.Append("  isnull( (select sum(amount) from crnote where a.userid=[user] and ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  and salestype='CR' group by [user]),0) as CrNote,    ");
            // purch is purchases minus purchase returns; each counts rows where the party is the
            // @ac_code account or cash is 'Y'.
            builder.Append("  isnull( (select sum(amount-discount+vat+freight+cc_charge+cc_free) from purch where a.userid=[user] and ( pt_code= @ac_code or cash='Y'  ) and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0)-    ");
            builder.Append("  isnull( (select sum(amount-discount+vat+freight+cc_charge+cc_free) from purretu where a.userid=[user] and ( pt_code= @ac_code or cash='Y'  )  and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0)    ");
            builder.Append("  as purch,    ");
            // net starts from cash_received and adds CR credit notes, SC sales, rbook amounts on
            // the account and jbook debits, then subtracts the group below; for example 50 + 10 +
            // 87.5 + 20 + 5 - (3 + 7 + 12 + 30 - 0) gives 120.5.
            builder.Append("  isnull( (select sum( cash_received ) as cash_received from cashhandover where a.userid=[entry_userid] and entry_date between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [entry_userid] ),0)  +    ");
            builder.Append("  (    ");
            builder.Append("  isnull( (select sum(amount) from crnote where a.userid=[user] and ac_code= @ac_code and salestype='CR' and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0)+    ");
            builder.Append("  isnull( (select sum(amount-discount-extra+vat+freight-ISNULL(ROUNDOFF,0)-isnull(card,0) ) from sales where salestype='SC' and a.userid=[user] and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0)+    ");
            builder.Append("  isnull( (select sum(amount) from rbook where a.userid=[user] and ddate between @init and @final    ");
            builder.Append("  and ac_code= @ac_code   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0)     ");
            builder.Append("  + isnull( (select sum(debit) from jbook where ac_code= @ac_code and ddate between @init and @final    ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  and [userid]=a.userid group by [userid]  ),0)    ");
            builder.Append("  )    ");
            // The subtracted group is debit notes, jbook credits, YD/VR returns and purchases less
            // purchase returns; because purchase returns are subtracted inside this group, they
            // raise net.
            builder.Append("  - (    ");
            builder.Append("  isnull( (select sum(amount) from drnote where a.userid=[user] and ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0)    ");
            builder.Append("  + isnull( (select sum(credit) from jbook where ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  and [userid]=a.userid group by [userid] ),0)     ");
            builder.Append("  + isnull( (select sum(amount-discount+vat+isnull(cc_charge,0)+isnull(cc_free,0)-ISNULL(ROUNDOFF,0) ) from CRNOTE where (salestype='YD' or salestype='VR') and a.userid=[user] and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0)+    ");
            builder.Append("  isnull( (select sum(amount-discount+vat+freight+cc_charge+cc_free) from purch where a.userid=[user] and ( pt_code= @ac_code or cash='Y' ) and ddate between @init and @final   ");
            builder.Append("  group by [user]),0)-    ");
            builder.Append("  isnull( (select sum(amount-discount+vat+freight+cc_charge+cc_free) from purretu where a.userid=[user] and ( pt_code= @ac_code or cash='Y'  )  and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  group by [user]),0)    ");
            builder.Append("  )    ");
            builder.Append("  as net,     ");
            // handover sums cash plus adjust from cashhandover; the sum procedure reports net
            // minus this value as diff.
            builder.Append("  isnull( (select sum( cash+adjust ) as handover from cashhandover where a.userid=[entry_userid] and entry_date between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            // The run tag is copied onto every inserted row so the sum procedure and a later
            // rerun's delete can find these rows.
            builder.Append("  group by [entry_userid] ),0) as handover ,@new_userid ,   ");
            builder.Append("  @login_id ,   ");
            builder.Append("  @session_id    ");
            // A user gets a row only with at least one matching row in some source within the date
            // range and firm; every other user in userlist is left out.
            builder.Append("  from userlist a    ");
            builder.Append("  where (    ");
            builder.Append("  a.userid in (select [user] from sales where salestype='SC' and ddate between @init and @final   ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  ) or    ");
            builder.Append("  a.userid in (select [user] from rbook where ddate between @init and @final   ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("   ) or    ");
            builder.Append("  a.userid in (select [user] from drnote where ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  ) or    ");
            builder.Append("  a.userid in (select [userid] from jbook where ac_code= @ac_code and ddate between @init and @final    ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("   )or    ");
            builder.Append("  a.userid in (select [user] from CRNOTE where (salestype='YD' or salestype='VR') and ddate between @init and @final     ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("   ) or    ");
            builder.Append("  a.userid in (select [userid] from jbook where ac_code= @ac_code and ddate between @init and @final     ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  ) or    ");
            builder.Append("  a.userid in (select [entry_userid] from cashhandover where entry_date between @init and @final    ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  ) or    ");
            builder.Append("  a.userid in (select [user] from crnote where ac_code= @ac_code and ddate between @init and @final   ");
            builder.Append("  and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  and salestype='CR' ) or    ");
            builder.Append("  a.userid in (select [user] from purch where ( pt_code= @ac_code or cash='Y' ) and ddate between @init and @final   ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  )  or    ");
            builder.Append("  a.userid in (select [user] from purretu where ( pt_code= @ac_code or cash='Y'  ) and ddate between @init and @final   ");
            builder.Append("   and firm=case when @firm=0 then firm else @firm end    ");
            builder.Append("  )    ");
            builder.Append("  )    ");
            builder.Append("  order by a.username    ");
            builder.Append("  commit transaction   ");
            builder.Append(" end try    ");
            // An error anywhere in the try block re-raises its message at severity 16 and rolls
            // back both the delete and the insert.
            builder.Append("  begin catch    ");
            builder.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            builder.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            builder.Append("     raiserror(@err_msg,16,1)   ");
            builder.Append("  rollback transaction   ");
            builder.Append(" end catch   ");
            builder.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                // Both branches log the same name, path and number and differ only in the 1 or 0
                // flag and the message.
                SharedModify.PostModifyLog("sp_UserwiseCashSummaryInsert", 1, "Success", "api/UserwiseCashSummaryInsert", 756);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_UserwiseCashSummaryInsert", 0, ex.Message, "api/UserwiseCashSummaryInsert", 756);

            }
        }

        /// <summary>
        /// Creates the read-back procedure; it only reads tempUserCashCol, so it shows no user rows
        /// for a tag until the insert procedure has run with the same three values.
        /// </summary>
        public void UserwiseCashSummarySum()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("    ");
            builder.Append(" CREATE proc sp_UserwiseCashSummarySum @new_userid int, @login_id int, @session_id int     ");
            builder.Append(" as     ");
            builder.Append(" begin     ");
            // Sn 1 marks per-user rows and Sn 2 the total row, so ordering by Sn puts the total
            // last; diff is net minus handover, for example 120.5 - 100 = 20.5.
            builder.Append("  select 1 as Sn,  userid, username, sales, card, receipt, drnote, cashin, rsales, cashout, crnote, purch, net, cash_received, handover, net-handover as diff from tempUserCashCol     ");
            builder.Append("  where new_userid = @new_userid and login_id = @login_id and session_id = @session_id     ");
            builder.Append("  union all      ");
            // The total row is always returned, even when the tag has no rows, and its sums are
            // then NULL; SUM skips NULL card or net values, and sum(net-handover) skips rows whose
            // net is NULL.
            builder.Append("  select 2 as Sn, null as userid, 'Total: ' as  username, sum(sales), sum(card), sum(receipt), sum(drnote),      ");
            builder.Append("  sum(cashin), sum(rsales), sum(cashout), sum(crnote), sum(purch), sum(net), sum(cash_received), sum(handover), sum(net-handover)  as diff  from tempUserCashCol     ");
            builder.Append("  where new_userid = @new_userid and login_id = @login_id and session_id = @session_id     ");
            builder.Append("  order by sn     ");
            builder.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_UserwiseCashSummarySum", 1, "Success", "api/UserwiseCashSummarySum", 756);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_UserwiseCashSummarySum", 0, ex.Message, "api/UserwiseCashSummarySum", 756);
            }

        }
    }
}
