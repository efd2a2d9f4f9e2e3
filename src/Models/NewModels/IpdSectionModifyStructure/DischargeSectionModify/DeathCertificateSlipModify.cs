/*
 * Installs sp_DeathCertificateSlip, which returns the data for printing one death certificate by
 * its inv_no. DropProc must run first so that the CREATE can succeed when an older copy exists.
 * The create script goes through DapperHelper.ExecuteSqlStatement, and its outcome, "Success" or
 * the exception message, is recorded with SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.DischargeSectionModify
{
    public class DeathCertificateSlipModify
    {
        public void DropProc()
        {
            
            // The existence test and the drop travel as one batch; if it fails, the message is
            // only written to the console.
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeathCertificateSlip%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeathCertificateSlip  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        

        public void DeathCertificateSlip()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create proc sp_DeathCertificateSlip @inv_no varchar(11)   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // The existence check makes an unknown inv_no produce a severity 16 error instead of
            // an empty result set, and WITH NOWAIT sends that message to the client at once.
            sb.Append(" if exists (select * from death where inv_no = @inv_no)   ");
            sb.Append(" begin   ");
            sb.Append("  select a.*,g.RegNo,g.firmname, c.pname, b.ddate as ad_admit_date, c.address, d.bs_date, b.em_code, c.sex, [dbo].[fn_Age_ResultValue](b.ageday)as age,   ");
            sb.Append(" e.bs_date as bs_admit_date, f.bs_date as bs_expire_date   ");
            sb.Append(" from death a left join inpatient b on a.ipdno=b.ipdno   ");
            sb.Append(" left join member c on b.hospid=c.hospid   ");
            // calendar is joined three times under different aliases to read bs_date for the
            // record date, the admission date and the expire date. A date with no calendar row
            // gives null in that column.
            sb.Append(" left join calendar d on a.ddate=d.ad_date   ");
            sb.Append(" left join calendar e on b.ddate=e.ad_date   ");
            sb.Append(" left join calendar f on a.expire_date = f.ad_date   ");
            sb.Append(" left join firms g on a.firm=g.firm    ");
            sb.Append(" where inv_no=@inv_no   ");
            sb.Append(" end    ");
            sb.Append(" else   ");
            sb.Append(" begin   ");
            sb.Append(" RAISERROR('Invoice number does not exist', 16, 1) WITH NOWAIT;   ");
            sb.Append(" end   ");
            sb.Append(" end    ");
            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DeathCertificateSlip", 1, "Success", "api/DeathCertificateSlip",170);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeathCertificateSlip", 0, ex.Message, "api/DeathCertificateSlip",170);
            }
        }
    }
}
