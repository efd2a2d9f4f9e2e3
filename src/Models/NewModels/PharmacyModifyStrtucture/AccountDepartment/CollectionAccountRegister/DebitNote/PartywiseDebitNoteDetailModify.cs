/*
 * Creates sp_PartywiseDebitNoteDetail, which lists debit notes in a date range with calendar date,
 * party name, number, narration and amount, optionally limited to one firm and one party. DropProc
 * must run before PartywiseDebitNoteDetail, as CREATE PROC fails on an existing name. Errors are
 * written to the console, and the create outcome is also posted to the modify log.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DebitNote
{
    public class PartywiseDebitNoteDetailModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartywiseDebitNoteDetail%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartywiseDebitNoteDetail   ");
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
        public void PartywiseDebitNoteDetail()
        {
            StringBuilder sb = new StringBuilder();
            // A zero @firm or @pt_code turns that filter off. The party name comes from a left
            // join, so a note without an ac_code row still appears, with a null particular.
            sb.Append(" create proc sp_PartywiseDebitNoteDetail @init datetime, @final datetime, @firm int, @pt_code int     ");
            sb.Append(" as     ");
            sb.Append(" begin     ");
            // dr_no is returned as inv_no, and ORDER BY uses that alias, so rows sort by date,
            // then by number.
            sb.Append(" select a.ddate, b.bs_date,c.particular, a.dr_no as inv_no, a.naration, cast(a.amount as numeric(16, 2)) as amount      ");
            sb.Append("  from drnote a left join calendar b on a.ddate = b.ad_date  left join AC_CODE c on a.PT_CODE = c.ac_code     ");
            sb.Append("  where a.ddate between @init and @final      ");
            sb.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end      ");
            sb.Append("  and a.pt_code=case when @pt_code = 0 then a.pt_code else @pt_code end      ");
            sb.Append("  order by a.ddate, inv_no      ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_PartywiseDebitNoteDetail", 1, "Success", "api/PartywiseDebitNoteDetail", 917);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartywiseDebitNoteDetail", 0, ex.Message, "api/PartywiseDebitNoteDetail", 917);
            }
        }
    }
}
