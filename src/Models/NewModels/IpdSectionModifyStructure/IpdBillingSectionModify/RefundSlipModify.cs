/*
 * Installs sp_RefundSlip, which returns the data for a refund slip by invoice number, by running
 * T-SQL through DapperHelper.ExecuteSqlStatement. DropProc must run before RefundSlip, because
 * CREATE PROCEDURE fails when the name exists. RefundSlip reports the result through
 * SharedModify.PostModifyLog, while DropProc only prints errors.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdBillingSectionModify
{
    public class RefundSlipModify
    {
        public void DropProc()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            //Refund Slip Select Start

            v_sqlScript.Append(" if exists (select name from sys.procedures ");
            v_sqlScript.Append(" where (name like '%sp_RefundSlip%' ) ");
            v_sqlScript.Append(" ) ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" drop proc sp_RefundSlip  ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void RefundSlip()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            //Refund Slip Select Start

            v_sqlScript.Append("  ");
            v_sqlScript.Append(" create procedure sp_RefundSlip @inv_no varchar(11) ");
            v_sqlScript.Append(" as ");
            v_sqlScript.Append(" begin ");
            // An unknown invoice number raises 'Invoice number does not exist' at severity 16, so
            // the caller gets an error instead of an empty result.
            v_sqlScript.Append("   if exists (select * from refund where inv_no = @inv_no)  ");
            v_sqlScript.Append("   begin ");
            v_sqlScript.Append(" select a.*, ");
            // The age text comes from the admission's ageday through fn_Age_ResultValue, and the
            // amount in words from Currency_ToWords. Patient and bed data are reached through the
            // refund's ipdno.
            v_sqlScript.Append(" [dbo].[fn_Age_ResultValue](b.ageday)as age, ");
            v_sqlScript.Append("  dbo.Currency_ToWords(a.amount) as amountinwords, ");
            v_sqlScript.Append(" c.pname, b.contact, c.telephone, c.address, b.bedno, d.bs_date, e.username  ");
            v_sqlScript.Append("  from refund a  ");
            v_sqlScript.Append("  left join inpatient b on a.ipdno=b.ipdno  ");
            v_sqlScript.Append("  left join member c on b.hospid=c.hospid  ");
            v_sqlScript.Append("  left join calendar d on a.ddate=d.ad_date  ");
            v_sqlScript.Append("  left join userlist e on a.userid=e.userid  ");
            v_sqlScript.Append("  where a.inv_no=@inv_no ");
            v_sqlScript.Append("  end ");
            v_sqlScript.Append("  else ");
            v_sqlScript.Append("  begin ");
            v_sqlScript.Append("     RAISERROR('Invoice number does not exist', 16, 1) WITH NOWAIT;   ");
            v_sqlScript.Append("  end ");
            v_sqlScript.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
                // The same route and fixed number are logged on failure, with status 0 and the
                // error text.
                SharedModifyStructure.SharedModify.PostModifyLog("sp_RefundSlip", 1, "Success", "api/RefundSlip/Select", 162);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_RefundSlip", 0, ex.Message, "api/RefundSlip/Select", 162);
            }
        }

    }
}
