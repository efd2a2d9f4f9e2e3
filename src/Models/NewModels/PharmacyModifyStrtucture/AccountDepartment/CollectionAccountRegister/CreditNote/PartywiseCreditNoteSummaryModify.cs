/*
 * Installs one stored procedure that totals 'CR' credit notes in a date range per party,
 * optionally limited to one firm, with party names taken from ac_code. DropProc removes the old
 * procedure first, because CREATE PROC fails on an existing name, and the create result is logged
 * through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class PartywiseCreditNoteSummaryModify
    {
        /// <summary>
        /// Drops the existing procedure when sys.procedures lists it. Errors are only printed to
        /// the console.
        /// </summary>
        public void DropProc()
        { 

            System.Text.StringBuilder dropProc = new System.Text.StringBuilder();
            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_PartywiseCreditNoteSummary%' ) ");
            dropProc.Append(" ) ");
             dropProc.Append(" begin ");
             dropProc.Append(" drop proc sp_PartywiseCreditNoteSummary   ");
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

        public void PartywiseCreditNoteSummary()
        { 
            System.Text.StringBuilder summary = new System.Text.StringBuilder();
            summary.Append(" create proc sp_PartywiseCreditNoteSummary @init datetime, @final datetime, @firm int   ");
            summary.Append(" as   ");
            summary.Append(" begin   ");
            // Groups by party code and name, so notes of 200 and 300 for one party give one row of
            // 500.00. A pt_code with no ac_code row gets a NULL Particular and sorts ahead of
            // named parties.
            summary.Append(" select a.pt_code, b.Particular, cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            summary.Append("   from crnote a left join ac_code b on a.pt_code=b.ac_code     ");
            summary.Append("  where a.ddate between @init and @final   ");
            // @firm 0 keeps every firm; any other value keeps only that firm.
            summary.Append("  and a.firm= case when @firm = 0 then a.firm else @firm end    ");
            summary.Append("  and a.salestype='CR'   ");
            summary.Append("  group by a.pt_code, b.particular order by b.particular    ");
            summary.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(summary.ToString(), null);
                SharedModify.PostModifyLog("sp_PartywiseCreditNoteSummary", 1, "Success", "api/PartywiseCreditNoteSummary", 923);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_PartywiseCreditNoteSummary", 0, exp.Message, "api/PartywiseCreditNoteSummary", 923);
            }
        }
    }
}
