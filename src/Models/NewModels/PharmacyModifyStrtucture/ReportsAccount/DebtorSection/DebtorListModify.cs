/*
 * Installs a debtor-balance report on SQL Server: the tDebtorlist scratch table and three stored
 * procedures, each sent as one text batch through DapperHelper.ExecuteSqlStatement, with any
 * exception printed to the console. DropProc must run before the procedure-creating methods, since
 * CREATE PROC fails on an existing name. At run time sp_DebtorListInsert splits each account's
 * balance as of a date into a debit column, Amount, or a credit column, Amount2.
 * sp_DebtorListSummary and sp_DebtorListSum read those rows back for the same userid, login_id and
 * session_id.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsAccount.DebtorSection
{
    public class DebtorListModify
    {
        /// <summary>
        /// Drops each procedure on its own when sys.procedures holds a name containing its text, so
        /// one failure does not stop the rest.
        /// </summary>
        public void DropProc()
        {
            var sql = new StringBuilder();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_DebtorListInsert%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_DebtorListInsert   ");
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
            sql.Append(" where (name like '%sp_DebtorListSummary%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_DebtorListSummary   ");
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
            sql.Append(" where (name like '%sp_DebtorListSum%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_DebtorListSum   ");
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
        /// Creates tDebtorlist, where Amount is NOT NULL while Amount2 may be null. If the table
        /// already exists, the CREATE fails and only the message is printed.
        /// </summary>
        public void CreatetDebtorlist()
        {
            var sql = new StringBuilder();

            sql.Append(" CREATE TABLE [dbo].[tDebtorlist]( ");
            sql.Append(" \t[sector] [varchar](50) NULL, ");
            sql.Append(" \t[AC_CODE] [int] NOT NULL, ");
            sql.Append(" \t[PARTICULAR] [varchar](50) NULL, ");
            sql.Append(" \t[address] [varchar](50) NULL, ");
            sql.Append(" \t[reg_no] [varchar](100) NULL, ");
            sql.Append(" \t[telephone] [varchar](50) NULL, ");
            sql.Append(" \t[mobileno] [varchar](10) NULL, ");
            sql.Append(" \t[SECT_CODE] [int] NULL, ");
            sql.Append(" \t[Amount] numeric(16,2) NOT NULL, ");
            sql.Append(" \t[Amount2] numeric(16,2) NULL, ");
            sql.Append(" \tuserid int, ");
            sql.Append(" \tlogin_id int, ");
            sql.Append(" \tsession_id int ");
            sql.Append(" ) ");
            sql.Append("  ");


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
        /// Creates sp_DebtorListInsert and logs the outcome with SharedModify.PostModifyLog: status
        /// 1 with "Success", or 0 with the exception message.
        /// </summary>
        public void DebtorListInsert()
        {
            var sql = new StringBuilder();

            sql.Append("    ");
            sql.Append(" create  proc sp_DebtorListInsert @ddate datetime, @sect_code int, @sb_code int,@userid int, @login_id int, @session_id int   ");
            sql.Append(" as   ");
            sql.Append(" begin   ");
            sql.Append(" begin try    ");
            sql.Append(" begin transaction    ");
            // Only this session's rows are removed, so a rerun replaces its own previous result
            // without touching other sessions.
            sql.Append(" delete from tDebtorlist where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            sql.Append("    ");
            sql.Append(" insert into tDebtorlist   ");
            // reg_no shows pan when pan is positive and falls back to reg_no otherwise, including
            // when pan is null.
            sql.Append("  SELECT d.sector, A.AC_CODE, A.PARTICULAR, a.address,  case when isnull(a.pan,0)>0 then  CAST( a.pan AS VARCHAR(100))  else a.reg_no end as reg_no, a.telephone, a.mobileno, A.SECT_CODE,    ");
            // An account's balance is its firm-1 op_bal total plus its firm-1 ledger debit minus
            // credit up to and including @ddate, each 0 when absent. Example: op_bal 1000, debits
            // 300 and credits 500 give 800.
            sql.Append("  ISNULL((SELECT SUM(B.BALANCE) FROM OP_BAL B WHERE B.FIRM=1 AND A.AC_CODE=B.AC_CODE group by b.ac_code),0)+ ISNULL((SELECT SUM(C.DEBIT-C.CREDIT)    ");
            sql.Append("  FROM LEDGER C WHERE c.FIRM=1 AND A.AC_CODE=C.AC_CODE and c.ddate<=@ddate group by c.ac_code),0) AS Amount, 0 as Amount2, @userid as userid, @login_id as login_id, @session_id as sessio_id    ");
            sql.Append("  FROM AC_CODE A    ");
            sql.Append("  left join sector d on a.sect_code=d.sect_code    ");
            // Accounts of firm 0 or 1 qualify when flagged debtor or when their sb_code equals
            // @sb_code. A @sect_code of 0 means any sector.
            sql.Append("  where (a.firm=0 or a.firm=1) and ( a.debtor=1 or a.sb_code=@sb_code)    ");
            sql.Append("  and a.sect_code=case when @sect_code=0 then a.sect_code else @sect_code end   ");
            sql.Append("  and (ISNULL((SELECT SUM(B.BALANCE) FROM OP_BAL B WHERE B.FIRM=1 AND A.AC_CODE=B.AC_CODE group by b.ac_code),0)+ ISNULL((SELECT SUM(C.DEBIT-C.CREDIT)    ");
            // This half keeps only positive balances and puts them in Amount with Amount2 as 0, so
            // the 800 lands in Amount.
            sql.Append("  FROM LEDGER C WHERE c.FIRM=1 AND A.AC_CODE=C.AC_CODE and c.ddate<=@ddate group by c.ac_code),0))>0    ");
            // union all appends the negative-balance half. Accounts whose balance is exactly 0
            // appear in neither half.
            sql.Append("  union all    ");
            // Here pan is used when its text form has a length above 0. A null pan makes len null,
            // so reg_no is used instead.
            sql.Append(" SELECT d.sector, A.AC_CODE, A.PARTICULAR, a.address, case when len( CAST( a.pan AS VARCHAR(100)) )>0 then CAST( a.pan AS VARCHAR(100)) else a.reg_no end as reg_no , a.telephone, a.mobileno, A.SECT_CODE,0 as Amount,     ");
            // A negative balance goes into Amount2 as a positive number, and Amount is 0. Example:
            // op_bal 100, debits 50 and credits 350 give -200, so Amount2 is 200.
            sql.Append("  abs(ISNULL((SELECT SUM(B.BALANCE) FROM OP_BAL B WHERE B.FIRM=1 AND A.AC_CODE=B.AC_CODE group by b.ac_code),0)+ ISNULL((SELECT SUM(C.DEBIT-C.CREDIT)    ");
            sql.Append("  FROM LEDGER C WHERE c.FIRM=1 AND A.AC_CODE=C.AC_CODE and c.ddate<=@ddate group by c.ac_code),0)) AS Amount2, @userid as userid, @login_id as login_id, @session_id as sessio_id   ");
            sql.Append("  FROM AC_CODE A    ");
            sql.Append("  left join sector d on a.sect_code=d.sect_code    ");
            sql.Append("  where (a.firm=0 or a.firm=1) and ( a.debtor=1 or a.sb_code=@sb_code   ");
            sql.Append("  )    ");
            sql.Append("  and a.sect_code=case when @sect_code=0 then a.sect_code else @sect_code end   ");
            sql.Append("  and (ISNULL((SELECT SUM(B.BALANCE) FROM OP_BAL B WHERE B.FIRM=1 AND A.AC_CODE=B.AC_CODE group by b.ac_code),0)+ ISNULL((SELECT SUM(C.DEBIT-C.CREDIT)    ");
            sql.Append("  FROM LEDGER C WHERE c.FIRM=1 AND A.AC_CODE=C.AC_CODE and c.ddate<=@ddate group by c.ac_code),0))<0    ");
            sql.Append("  order by Amount2, a.sect_code, a.particular   ");
            sql.Append("  commit transaction   ");
            sql.Append("      end try    ");
            // On error, the message is re-raised at severity 16 and the transaction rolled back,
            // so this call's delete and insert do not persist.
            sql.Append("     begin catch    ");
            sql.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sql.Append("    ");
            sql.Append("     raiserror(@err_msg,16,1)   ");
            sql.Append("         rollback transaction   ");
            sql.Append("             end catch   ");
            sql.Append("  end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_DebtorListInsert", 1, "Success", "api/DebtorListInsert", 998);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebtorListInsert", 0, e.Message, "api/DebtorListInsert", 998);
            }
        }



        /// <summary>
        /// Creates sp_DebtorListSummary, which returns the session's tDebtorlist rows ordered by
        /// ac_code.
        /// </summary>
        public void DebtorListSummary()
        {
            var sql = new StringBuilder();

            sql.Append("   create PROC sp_DebtorListSummary @hide_zero BIT, @userid INT, @login_id INT, @session_id INT   ");
            sql.Append("  AS   ");
            sql.Append("  BEGIN   ");
            // @hide_zero 0 returns every row. @hide_zero 1 keeps only rows whose amount and
            // amount2, compared as decimal(12,2), differ, so a row with 0 in both is left out.
            sql.Append("  SELECT * FROM tDebtorlist  WHERE (@hide_zero = 0 OR (@hide_zero = 1 AND (CAST(amount AS DECIMAL(12,2)) <> CAST(amount2 AS DECIMAL(12,2))))) AND userid = @userid AND login_id = @login_id    ");
            sql.Append("  AND session_id = @session_id ORDER BY ac_code   ");
            sql.Append("  END   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_DebtorListSummary", 1, "Success", "api/DebtorListSummary", 998);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebtorListSummary", 0, e.Message, "api/DebtorListSummary", 998);
            }
        }


        /// <summary>
        /// Creates sp_DebtorListSum, which returns one row totalling the session's Amount as debit,
        /// Amount2 as credit, and their difference. Example: Amount rows of 800 and 300 and an
        /// Amount2 row of 200 give debit 1100, credit 200, net 900.
        /// </summary>
        public void DebtorListSum()
        {
            var sql = new StringBuilder();

            sql.Append("    ");
            sql.Append("  create  proc sp_DebtorListSum  @userid int, @login_id int, @session_id int   ");
            sql.Append("  as   ");
            sql.Append("  begin   ");
            sql.Append("  select sum(amount) as debit, sum(amount2) as credit, sum(amount)-sum(amount2) as net from tDebtorlist where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            sql.Append("  end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_DebtorListSum", 1, "Success", "api/DebtorListSum", 998);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebtorListSum", 0, e.Message, "api/DebtorListSum", 998);
            }
        }
    }
}
