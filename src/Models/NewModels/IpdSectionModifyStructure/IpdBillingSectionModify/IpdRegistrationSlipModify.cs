/*
 * Installs sp_IPDRegSlip, the query behind an inpatient registration slip, by running T-SQL text
 * through DapperHelper.ExecuteSqlStatement. DropProc removes any existing procedure first, because
 * CREATE PROCEDURE fails on a taken name. IpdRegSlip then creates it and reports the outcome
 * through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdBillingSectionModify
{
    public class IpdRegistrationSlipModify
    {
        /// <summary>
        /// A failed drop is only printed to the console, and IpdRegSlip can still be called
        /// afterwards.
        /// </summary>
        public void DropProc()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            //IPd Registration Slip Select Start

            v_sqlScript.Append(" if exists (select name from sys.procedures ");
            v_sqlScript.Append(" where (name like '%sp_IPDRegSlip%' ) ");
            v_sqlScript.Append(" ) ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" drop proc sp_IPDRegSlip  ");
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

        public void IpdRegSlip()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            //IPd Registration Slip Select Start

            v_sqlScript.Append(" CREATE procedure sp_IPDRegSlip @ipdno int ");
            v_sqlScript.Append(" as ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" select ");
            // bednumber is the bed from the earliest bedrec entry for this admission, ordered by
            // ddate and then billtime. With no bedrec rows it falls back to the inpatient's
            // current bedno.
            v_sqlScript.Append(" isnull( (select top 1 bedno from bedrec where a.ipdno=ipdno order by ddate, billtime ), ");
            v_sqlScript.Append(" a.bedno) as bednumber, ");
            v_sqlScript.Append("  ");
            v_sqlScript.Append(" a.*, i.fileno, b.pname, b.address, b.telephone, c.bs_date, d.username, ");
            v_sqlScript.Append("  ");
            // Inside this subquery, c and d name bedrec and BedRack and hide the outer calendar
            // and userlist aliases. The ward follows the same earliest bedrec entry and falls back
            // to the ward of the current bed.
            v_sqlScript.Append(" isnull( (select top 1 e.Particular from bedrec c ");
            v_sqlScript.Append(" left join BedRack d on c.bedno=d.bedno ");
            v_sqlScript.Append(" left join ward e on d.Wardno=e.wardno ");
            v_sqlScript.Append(" where a.ipdno=c.ipdno order by ddate, billtime ), ");
            v_sqlScript.Append(" f.particular) as ward , ");
            v_sqlScript.Append("  ");
            v_sqlScript.Append(" g.referer, b.sex, h.orgname, a.reg_no as reg_number, b.martialstatus, b.occupation ");
            v_sqlScript.Append("  ");
            v_sqlScript.Append(" from inpatient a ");
            v_sqlScript.Append(" left join member b on a.hospid=b.hospid ");
            v_sqlScript.Append(" left join calendar c on a.ddate=c.ad_date ");
            v_sqlScript.Append(" left join userlist d on a.userid=d.userid ");
            v_sqlScript.Append(" left join bedrack e on a.bedno=e.bedno ");
            v_sqlScript.Append(" left join ward f on e.wardno=f.wardno ");
            v_sqlScript.Append(" left join referer g on a.refid=g.refid ");
            v_sqlScript.Append(" left join organiz h on b.orgid=h.orgid ");
            v_sqlScript.Append("  ");
            v_sqlScript.Append(" left join patientfileno i on a.hospid=i.hospid ");
            v_sqlScript.Append("  ");
            v_sqlScript.Append(" where a.ipdno=@ipdno ");
            v_sqlScript.Append("  ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
                // The fixed number and route passed here are the same in the failure branch.
                SharedModifyStructure.SharedModify.PostModifyLog("sp_IPDRegSlip", 1, "Success", "api/IpdRegistrationSlip/Select", 160);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_IPDRegSlip", 0, ex.Message, "api/IpdRegistrationSlip/Select", 160);
            }
        }

    }
}
