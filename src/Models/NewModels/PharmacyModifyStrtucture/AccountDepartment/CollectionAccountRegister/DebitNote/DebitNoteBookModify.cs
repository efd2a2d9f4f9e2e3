/*
 * Creates two stored procedures over the Drnote table for one date range, optional firm and
 * party-name search. sp_DebitNoteBook lists each matching debit note with its party, contra
 * account, calendar date and user name. sp_DebitNoteBookSum returns the total amount under the
 * same filters. DropProc must run first, since CREATE PROC fails when the name exists. Failures
 * are written to the console, and the create methods also post a modify log entry with status 1 or
 * 0.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DebitNote
{
    public class DebitNoteBookModify
    {
        /// <summary>
        /// '%sp_DebitNoteBook%' also matches sp_DebitNoteBookSum. When only that one exists, the
        /// first block's drop names a missing procedure and fails; the error goes to the console
        /// and the second block then drops it.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DebitNoteBook%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DebitNoteBook   ");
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
            sb.Append(" where (name like '%sp_DebitNoteBookSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DebitNoteBookSum   ");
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
        /// <summary>
        /// The list procedure joins ac_code twice: b by pt_code for the party name that the search
        /// tests, and c by ac_code for the second name returned as particular2.
        /// </summary>
        public void DebitNoteBook()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    CREATE proc sp_DebitNoteBook @init datetime, @final datetime, @firm int, @search varchar(30)       ");
            sb.Append("    as       ");
            sb.Append("    begin       ");
            sb.Append("    select a.DDATE,a.FY,a.DR_NO,a.VR_TYPE,a.PT_CODE,cast(a.AMOUNT as numeric(16, 2)) as amount,a.VR_NO,a.AC_CODE,a.NARATION,a.REP_CODE,a.[USER],a.FIRM,a.BILLTIME,a.paid,a.compcode,   ");
            sb.Append("    a.comp_code,a.opening,a.ref_no,a.div_id,b.particular,   ");
            sb.Append("    c.particular as particular2, d.bs_date, e.username        ");
            sb.Append("    from Drnote a left join ac_code b on a.pt_code=b.ac_code        ");
            sb.Append("    left join ac_code c on a.ac_code=c.ac_code        ");
            sb.Append("    left join calendar d on a.ddate=d.ad_date        ");
            sb.Append("    left join userlist e on a.[user]=e.userid        ");
            sb.Append("    where a.ddate between @init and @final       ");
            sb.Append("    and a.firm=case when @firm = 0 then a.firm else @firm end       ");
            // The search tests the joined party name, so a debit note whose pt_code has no ac_code
            // row has a null particular and is left out even with an empty @search.
            sb.Append("    and b.particular like '%'+@search+'%'       ");
            // Rows come in date order, then by dr_no within each date.
            sb.Append("    order by a.ddate, a.dr_no        ");
            sb.Append("    end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DebitNoteBook", 1, "Success", "api/DebitNoteBook", 912);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DebitNoteBook", 0, ex.Message, "api/DebitNoteBook", 912);
            }
        }
        /// <summary>
        /// Returns one row whose amount is the sum cast to numeric(16,2), or null when nothing
        /// matches, because no ISNULL is applied.
        /// </summary>
        public void DebitNoteBookSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  create proc sp_DebitNoteBookSum @init datetime, @final datetime, @firm int, @search varchar(30)   ");
            sb.Append("  as   ");
            sb.Append("  begin   ");
            sb.Append("  select cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            sb.Append("  from Drnote a left join ac_code b on a.pt_code=b.ac_code    ");
            sb.Append("  left join ac_code c on a.ac_code=c.ac_code    ");
            // These joins add no columns to the total, but they and the WHERE clause match
            // sp_DebitNoteBook, so the total equals the sum of that procedure's listed amounts.
            sb.Append("  left join calendar d on a.ddate=d.ad_date    ");
            sb.Append("  left join userlist e on a.[user]=e.userid    ");
            sb.Append("  where a.ddate between @init and @final   ");
            sb.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            sb.Append("  and b.particular like '%'+@search+'%'   ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DebitNoteBookSum", 1, "Success", "api/DebitNoteBookSum", 912);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DebitNoteBookSum", 0, ex.Message, "api/DebitNoteBookSum", 912);
            }
        }
    }
}
