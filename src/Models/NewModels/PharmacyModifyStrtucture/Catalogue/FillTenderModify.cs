/*
 * Creates four stored procedures for a per-session tender list kept in ttender. One reports a
 * drug's usable stock balance from STBAL, and one adds a drug line carrying that balance and price
 * details copied from the drug table. The other two list the lines for a user, login and session,
 * and overwrite a line by its sn. DropProc clears existing versions first, because CREATE
 * PROCEDURE fails when the name already exists. Each create method sends its text to
 * DapperHelper.ExecuteSqlStatement and posts status 1 or 0 with a message through
 * SharedModify.PostModifyLog.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    public class FillTenderModify
    {
        /// <summary>
        /// Drops the four procedures one batch at a time; each has its own try block, so an error
        /// is printed to the console and the remaining drops still run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_FillTenderGetBalance%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_FillTenderGetBalance   ");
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
            sb.Append(" where (name like '%sp_FillTenderInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_FillTenderInsert   ");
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
            sb.Append(" where (name like '%sp_FillTenderSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_FillTenderSelect   ");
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
            sb.Append(" where (name like '%sp_FillTenderUpdateEach%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_FillTenderUpdateEach   ");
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
        public void FillTenderGetBalance()
        {
            StringBuilder sb = new StringBuilder();
            // Creates sp_FillTenderGetBalance, a read-only procedure with no transaction; WITH
            // (NOLOCK) lets it read STBAL without waiting on other transactions' locks, including
            // rows they have not yet committed.
            sb.Append(" create proc sp_FillTenderGetBalance @md_code int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // A row counts only if it is unlocked, has a positive free quantity (qty minus
            // ncommitted), and expires at least 15 days after today. If no row
            // qualifies, SUM returns NULL rather than 0.
            sb.Append(" SELECT sum(qty-ncommitted) as bal FROM STBAL with (nolock) WHERE locked=0 and (qty-ncommitted)>0 and md_code=@md_code and DATEDIFF(day, GETDATE(), exp_date)>=15  ");
            // Stock purchased after today is left out, since purdate must fall on or before
            // today's date. A batch expiring 20 days from today counts, and one expiring in 10
            // days does not; DATEDIFF(day) counts calendar-day boundaries, not 24-hour periods.
            sb.Append(" and purdate<=CONVERT(date, GETDATE()) ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_FillTenderGetBalance", 1, "Success", "api/FillTenderGetBalance", 1040);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_FillTenderGetBalance", 0, ex.Message, "api/FillTenderGetBalance", 1040);
            }
        }
        public void FillTenderInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append("  create proc sp_FillTenderInsert @md_code int, @qty int, @rate float, @userid int, @login_id int, @session_id int     ");
            sb.Append("  as    ");
            sb.Append("  begin     ");
            sb.Append("  begin try     ");
            sb.Append("  begin transaction        ");
            sb.Append("  declare @sn int, @bal int        ");
            // The next sn is the current maximum plus one, or 1 when ttender is empty, so a
            // largest sn of 40 gives 41; numbering runs across all users and sessions, not per
            // session.
            sb.Append("  set @sn = isnull((select max(sn) from tTender), 0) + 1     ");
            // @bal repeats the balance query of sp_FillTenderGetBalance, so a change to one should
            // be mirrored in the other; it is stored on the line as a snapshot and is NULL when no
            // stock row qualifies.
            sb.Append("  set @bal = (SELECT sum(qty-ncommitted) as quantity FROM STBAL with (nolock) WHERE locked=0 and (qty-ncommitted)>0 and md_code=@md_code and DATEDIFF(day, GETDATE(), exp_date)>=15      ");
            sb.Append("  and purdate<=CONVERT(date, GETDATE()))       ");
            sb.Append("  insert into ttender (sn, md_code,particular, pack, rate, qty, amount, onminq, bonus, netrate, s_price, mrp, bal, userid, login_id, session_id)      ");
            // Name, pack unit, onminq, bonus, s_price and mrp are copied from the drug row; amount
            // is rate times qty (rate 2.5 and qty 4 give 10) and netrate starts at 0. If no drug
            // has that md_code, the SELECT returns nothing, so no line is added and no error is
            // raised.
            sb.Append("  select  @sn, @md_code, prodname, unit, @rate, @qty, @rate * @qty, onminq, bonus, 0 , s_price, mrp, @bal, @userid, @login_id, @session_id     from ");
            sb.Append("  drug where MD_CODE = @md_code     ");
            sb.Append("  commit transaction   ");
            sb.Append("  end try     ");
            // On error the message is re-raised at severity 16 and the transaction is rolled back,
            // so no partial line is kept.
            sb.Append("  begin catch         declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)      ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate =  ");
            sb.Append(" ERROR_STATE()          ");
            sb.Append(" raiserror(@err_msg,16,1)            ");
            sb.Append(" rollback transaction  ");
            sb.Append(" end catch  ");
            sb.Append(" end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_FillTenderInsert", 1, "Success", "api/FillTenderInsert", 1040);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_FillTenderInsert", 0, ex.Message, "api/FillTenderInsert", 1040);
            }
        }
        public void FillTenderSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  create  proc sp_FillTenderSelect @userid int, @login_id int, @session_id int    ");
            sb.Append("  as    ");
            sb.Append("  begin    ");
            sb.Append("  select sn, md_code,particular, pack, rate, qty, amount, onminq, bonus, netrate,  ");
            // Returns only the lines written with the same user, login and session ids, in sn
            // order, so each session sees just its own list.
            sb.Append("  s_price, mrp, bal from ttender where userid = @userid and session_id = @session_id and login_id = @login_id order by sn     ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_FillTenderSelect", 1, "Success", "api/FillTenderSelect", 1040);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_FillTenderSelect", 0, ex.Message, "api/FillTenderSelect", 1040);
            }
        }
        /// <summary>
        /// Creates sp_FillTenderUpdateEach, which replaces every stored column of the line with the
        /// given sn, including the owner ids and the bal snapshot. Callers must pass all values,
        /// not only the changed ones, and an sn that matches no row changes nothing.
        /// </summary>
        public void FillTenderUpdateEach()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create  proc sp_FillTenderUpdateEach @sn INT,@md_code INT,@particular VARCHAR(50),@pack VARCHAR(10),@rate FLOAT,@qty INT,@amount float,@onminq INT,@bonus INT, ");
            sb.Append(" @netrate FLOAT,@s_price FLOAT,@mrp FLOAT,@bal INT,@userid INT,@login_id INT,@session_id INT ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try  ");
            sb.Append(" begin transaction ");
            sb.Append("  UPDATE ttender  ");
            sb.Append("     SET md_code = @md_code,particular = @particular,pack = @pack,qty = @qty,rate = @rate,amount = @amount,s_price = @s_price,onminq = @onminq,bonus = @bonus, ");
            // The \t is a C# tab escape inside the SQL text and is only whitespace to SQL Server.
            sb.Append(" \tnetrate = @netrate,mrp = @mrp,bal = @bal,userid = @userid,login_id = @login_id,session_id = @session_id ");
            sb.Append("     WHERE sn = @sn; ");
            sb.Append("  commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append("         rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_FillTenderUpdateEach", 1, "Success", "api/FillTenderUpdateEach", 1040);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_FillTenderUpdateEach", 0, ex.Message, "api/FillTenderUpdateEach", 1040);
            }
        }
    }
}
