/*
 * Recreates two SQL Server stored procedures that read the temp_ipdtrail table for one user: one
 * returns that user's rows with a serial number, and the other returns the deposit, amount and due
 * totals. DropProc should run before IpdTrialSelect and IpdTrialTotal, because CREATE procedure
 * fails if the procedure already exists. Each create method records its outcome through
 * SharedModify.PostModifyLog, with 1 and "Success" or 0 and the error message. Errors are written
 * to the console and not rethrown.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdReportSectionModify
{
    public class IpdTrialModify
    {
        /// <summary>
        /// Removes both procedures if present so the create methods can run again; each drop runs
        /// in its own try block, so a failure on the first still lets the second be attempted.
        /// </summary>
        public void DropProc()
        {
            StringBuilder mySQL = new StringBuilder();
            mySQL.Append(" if exists (select name from sys.procedures ");
            mySQL.Append(" where (name like '%sp_IpdTrialSelect%' ) ");
            mySQL.Append(" ) ");
            mySQL.Append(" begin ");
            mySQL.Append(" drop proc sp_IpdTrialSelect  ");
            mySQL.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(mySQL.ToString());
            }
            catch (Exception dropSpError)
            {
                Console.Write("Error info:" + dropSpError.Message);
            }

            mySQL.Clear();
            mySQL.Append(" if exists (select name from sys.procedures ");
            mySQL.Append(" where (name like '%sp_IpdTrialGetTotal%' ) ");
            mySQL.Append(" ) ");
            mySQL.Append(" begin ");
            mySQL.Append(" drop proc sp_IpdTrialGetTotal  ");
            mySQL.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(mySQL.ToString());
            }
            catch (Exception dropSpError)
            {
                Console.Write("Error info:" + dropSpError.Message);
            }
        }

        public void IpdTrialSelect()
        {
            StringBuilder mySQL = new StringBuilder();
            mySQL.Append(" CREATE procedure sp_IpdTrialSelect @userid int ");
            mySQL.Append(" as ");
            mySQL.Append(" begin ");
            // ROW_NUMBER returns bigint, so it is cast to INT; since sn is always 1, serials
            // follow wardno and then beno, e.g. ward 2 beds 5 and 3 get serials 1 for bed 3 and 2
            // for bed 5.
            mySQL.Append("  select CAST(  ROW_NUMBER() OVER (ORDER BY sn, wardno, beno) AS INT) as serial, a.*  ");
            mySQL.Append("  from (  ");
            mySQL.Append("  select 1 as sn, ddate, bs_date, hospid, ipdno, pname, days, telephone, contactno,  ");
            mySQL.Append("  wardno , beno, deposit, amount, due, userid  ");
            mySQL.Append("  from temp_ipdtrail  ");
            // A pattern of '%%' matches any non-null pname, so only rows with a null pname are
            // filtered out here; @userid limits rows to one user.
            mySQL.Append("  where pname like '%%' and userid=@userid  ) a ");
            mySQL.Append("  ");
            mySQL.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(mySQL.ToString());
                // Logged only after creation succeeds; a failure goes to the catch block, which
                // logs status 0 with the message instead.
                SharedModify.PostModifyLog("sp_IpdTrialSelect", 1, "Success", "api/IpdTrial/Select", 183);
            }
            catch (Exception spError)
            {
                Console.Write("Error info:" + spError.Message);
                SharedModify.PostModifyLog("sp_IpdTrialSelect", 0, spError.Message, "api/IpdTrial/Select", 183);
            }
        }

        public void IpdTrialTotal()
        {
            StringBuilder mySQL = new StringBuilder();
            mySQL.Append(" CREATE procedure sp_IpdTrialGetTotal @userid int ");
            mySQL.Append(" as ");
            mySQL.Append(" begin ");
            // With no matching rows, SUM still returns one row, with all three totals null rather
            // than zero.
            mySQL.Append(" select sum(deposit) as deposit, sum(amount) as amount, sum(due) as due ");
            mySQL.Append(" from temp_ipdtrail  ");
            mySQL.Append(" where pname like '%%' and userid=@userid  ");
            mySQL.Append("  ");
            mySQL.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(mySQL.ToString());
                SharedModify.PostModifyLog("sp_IpdTrialGetTotal", 1, "Success", "api/IpdTrial/Total", 183);
            }
            catch (Exception spError)
            {
                Console.Write("Error info:" + spError.Message);
                SharedModify.PostModifyLog("sp_IpdTrialGetTotal", 0, spError.Message, "api/IpdTrial/Total", 183);
            }
        }
    }
}
