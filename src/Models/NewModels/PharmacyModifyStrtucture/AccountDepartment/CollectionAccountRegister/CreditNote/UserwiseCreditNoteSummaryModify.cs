/*
 * Installs one stored procedure that totals 'CR' credit notes in a date range per user who entered
 * them, optionally limited to one firm, with user names taken from userlist. DropProc removes the
 * old procedure first, because CREATE PROC fails on an existing name, and the create result is
 * logged through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class UserwiseCreditNoteSummaryModify
    {
        /// <summary>
        /// Drops the existing procedure if sys.procedures lists it. A failure is printed and not
        /// rethrown.
        /// </summary>
        public void DropProc()
        { 

            System.Text.StringBuilder dropProc = new System.Text.StringBuilder();
            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_UserwiseCreditNoteSummary%' ) ");
            dropProc.Append(" ) ");
             dropProc.Append(" begin ");
             dropProc.Append(" drop proc sp_UserwiseCreditNoteSummary   ");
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

        public void UserwiseCreditNoteSummary()
        { 
            System.Text.StringBuilder summary = new System.Text.StringBuilder();
            summary.Append(" create proc sp_UserwiseCreditNoteSummary @init datetime, @final datetime, @firm int   ");
            summary.Append(" as   ");
            summary.Append(" begin   ");
            // Groups by user id and name, so two notes of 150 and 250 by one user give one row of
            // 400.00. A user id missing from userlist gets a NULL Username and sorts ahead of
            // named users.
            summary.Append(" select a.[user],b.Username, cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            summary.Append("  from crnote a left join userlist b on a.[user]=b.userid    ");
            summary.Append("  where a.ddate between @init and @final   ");
            // @firm 0 keeps every firm, because the CASE compares a.firm with itself.
            summary.Append("  and a.firm= case when @firm = 0 then a.firm else @firm end    ");
            summary.Append("  and a.salestype='CR'   ");
            summary.Append("  group by a.[user], b.username order by b.username    ");
            summary.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(summary.ToString(), null);
                SharedModify.PostModifyLog("sp_UserwiseCreditNoteSummary", 1, "Success", "api/UserwiseCreditNoteSummary", 922);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_UserwiseCreditNoteSummary", 0, exp.Message, "api/UserwiseCreditNoteSummary", 922);
            }
        }
    }
}
