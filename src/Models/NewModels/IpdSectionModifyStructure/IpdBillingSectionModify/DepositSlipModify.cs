/*
 * Installs the sp_DepositSlip stored procedure, which returns the printable details of one deposit
 * identified by invoice number. DropProc removes an existing copy first, because create procedure
 * fails when the name is already taken; DepositSlip then sends the definition and logs success or
 * failure through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdBillingSectionModify
{
    public class DepositSlipModify
    {
        public void DropProc()
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append(" if exists (select name from sys.procedures ");
            sbSql.Append(" where (name like '%sp_DepositSlip%' ) ");
            sbSql.Append(" ) ");
            sbSql.Append(" begin ");
            sbSql.Append(" drop proc sp_DepositSlip  ");
            sbSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString());
            }
            catch (Exception ex)
            {
                // Drop errors are only written to the console and are not logged.
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void DepositSlip()
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("  ");
            sbSql.Append("  create procedure sp_DepositSlip @inv_no varchar(11)   ");
            sbSql.Append("  as   ");
            sbSql.Append("  begin  ");
            // A missing invoice number raises a severity 16 error instead of returning an empty
            // result set, so callers receive an exception.
            sbSql.Append("   if exists (select * from deposit where inv_no = @inv_no)  ");
            sbSql.Append("   begin ");
            // Left joins keep the deposit row even when the inpatient, member, calendar or user
            // row is absent, leaving those columns NULL; age and the amount in words come from
            // scalar functions in dbo.
            sbSql.Append("  select a.*,[dbo].[fn_Age_ResultValue](b.ageday)as age, ");
            sbSql.Append("  dbo.Currency_ToWords(a.amount) as amountinwords, ");
            sbSql.Append("  c.pname, b.contact, c.telephone, c.address, b.bedno, d.bs_date, e.username    ");
            sbSql.Append("   from deposit a    ");
            sbSql.Append("   left join inpatient b on a.ipdno=b.ipdno    ");
            sbSql.Append("   left join member c on b.hospid=c.hospid    ");
            // The deposit's ddate is matched to calendar.ad_date to add that day's bs_date.
            sbSql.Append("   left join calendar d on a.ddate=d.ad_date    ");
            sbSql.Append("   left join userlist e on a.userid=e.userid    ");
            sbSql.Append("   where a.inv_no=@inv_no    ");
            sbSql.Append("   end ");
            sbSql.Append("   else ");
            sbSql.Append("   begin ");
            sbSql.Append("    RAISERROR('Invoice number does not exist', 16, 1) WITH NOWAIT;   ");
            sbSql.Append("   end ");
            sbSql.Append("  ");
            sbSql.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString());
                SharedModify.PostModifyLog("sp_DepositSlip", 1, "Success", "api/DepositSlip/Select", 167);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepositSlip", 0, ex.Message, "api/DepositSlip/Select", 167);
            }
        }
    }
}
