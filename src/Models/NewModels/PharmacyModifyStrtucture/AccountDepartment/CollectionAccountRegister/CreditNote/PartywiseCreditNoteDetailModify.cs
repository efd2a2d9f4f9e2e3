/*
 * Installs one stored procedure that lists individual 'CR' credit notes in a date range. It
 * returns one row per note with its calendar date, number and narration, optionally narrowed by
 * firm and party. DropProc removes any existing version first, because CREATE PROC fails on an
 * existing name, and the outcome of the create is logged through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class PartywiseCreditNoteDetailModify
    {
        /// <summary>
        /// Drops the procedure if sys.procedures lists it. A failure is only printed, so a later
        /// create can still fail if the old version remains.
        /// </summary>
        public void DropProc()
        { 

            System.Text.StringBuilder dropProc = new System.Text.StringBuilder();
            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_PartywiseCreditNoteDetail%' ) ");
            dropProc.Append(" ) ");
             dropProc.Append(" begin ");
             dropProc.Append(" drop proc sp_PartywiseCreditNoteDetail   ");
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

        public void PartywiseCreditNoteDetail()
        { 
            System.Text.StringBuilder detail = new System.Text.StringBuilder();
            // Both @firm and @pt_code use 0 for no filter, because the CASE then compares the
            // column with itself.
            detail.Append(" create proc sp_PartywiseCreditNoteDetail @init datetime, @final datetime, @firm int, @pt_code int   ");
            detail.Append(" as begin   ");
            // Rows are not grouped. cr_no is returned as inv_no, the amount is cast to two
            // decimals, and a date missing from calendar gives a NULL bs_date.
            detail.Append(" select a.ddate, b.bs_date, a.cr_no as inv_no, a.naration, cast(a.amount as numeric(16, 2)) as amount   ");
            detail.Append("  from crnote a left join calendar b on a.ddate = b.ad_date where a.ddate between @init and @final   ");
            detail.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            detail.Append("  and a.pt_code=case when @pt_code = 0 then a.pt_code else @pt_code end     ");
            detail.Append("  and a.salestype='CR'    ");
            detail.Append("  order by a.ddate, inv_no    ");
            detail.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(detail.ToString(), null);
                SharedModify.PostModifyLog("sp_PartywiseCreditNoteDetail", 1, "Success", "api/PartywiseCreditNoteDetail", 925);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_PartywiseCreditNoteDetail", 0, exp.Message, "api/PartywiseCreditNoteDetail", 925);
            }
        }
    }
}
