/*
 * Recreates two SQL Server stored procedures: sp_GetConsultant, which selects referer ids and
 * names, and sp_OPDBillForPrescriptionSelect, which lists billed OPD services for a service group
 * within a date range. DropProc must run before the two create methods, because CREATE procedure
 * fails when the name already exists. Each statement goes through
 * DapperHelper.ExecuteSqlStatement, and failures are written to the console instead of being
 * thrown. The create methods also record success or the error text through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class PrescriptionGenerateListModify
    {
        public void DropProc()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_GetConsultant%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_GetConsultant  ");
            sb.Append(" end ");
            // A failed drop is only written to the console, so the caller carries on to the create
            // steps.
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_OPDBillForPrescriptionSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc  sp_OPDBillForPrescriptionSelect  ");
            sb.Append(" end ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
        }

        public void GetConsultant()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(" CREATE procedure sp_GetConsultant  ");
            sb.Append(" as  ");
            sb.Append(" begin  ");
            sb.Append("   ");
            sb.Append(" select REFID,referer from referer  ");
            sb.Append("   ");
            sb.Append(" end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Logs status 1 with "Success", while the catch below logs status 0 with the
                // exception message under the same procedure name.
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_GetConsultant", 1, "Success", "   ", 140);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_GetConsultant", 0, ex.Message, "  ", 140);
            }
        }

        public void GetPrescriptionList()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Parameters: consultant id (0 means any), an inclusive date range on opdrec.ddate,
            // and a service group id.
            sb.Append("  CREATE procedure sp_OPDBillForPrescriptionSelect @consid int, @init datetime, @final datetime, @grpid int   ");
            sb.Append("  as   ");
            sb.Append("   select a.servid, a.inv_no, c.hospid, d.pname, d.sex, c.ageday, b.userid, c.ddate, e.bs_date, c.consid, f.referer, b.servname, d.dob   ");
            sb.Append("   from opdrec a   ");
            sb.Append("   left join service b on a.servid=b.servid   ");
            sb.Append("   left join opdbill c on a.inv_no=c.inv_no   ");
            sb.Append("   left join member d on d.hospid=c.hospid   ");
            sb.Append("   left join calendar e on c.ddate=e.ad_date   ");
            sb.Append("   left join referer f on c.consid=f.refid   ");
            // When @consid is 0, the CASE compares c.consid with itself, so all consultants pass;
            // for example, @consid=5 keeps only bills whose consid is 5. Because the WHERE tests
            // columns of service and opdbill, rows whose left joins found no match are excluded.
            sb.Append("   where b.grpid  = @grpid and c.consid= case when @consid=0 then c.consid else @consid end   ");
            // BETWEEN includes both ends of the range, and results are ordered newest first, then
            // by invoice number descending.
            sb.Append("   and ( a.ddate between @Init and @final ) order by a.ddate desc, a.inv_no desc   ");
            sb.Append("   ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                // The fourth argument lists API route paths associated with this procedure.
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_OPDBillForPrescriptionSelect", 1, "Success", "api/OpdSection/OpdRegistration/PrescriptionGenerate/Select,api/OPDBillForPrescriptionSelect/{consid}/{init}/{final}/{grpid}   ", 140);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_OPDBillForPrescriptionSelect", 0, ex.Message, "api/OpdSection/OpdRegistration/PrescriptionGenerate/Select,api/OPDBillForPrescriptionSelect/{consid}/{init}/{final}/{grpid}  ", 140);
            }
        }
    }
}
