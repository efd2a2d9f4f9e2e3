/*
 * Installs sp_DischargeSheetReportByDateRange on SQL Server. DropProc removes an existing copy and
 * DischargeSheetReport creates it, so the drop must come first or the CREATE fails and is only
 * logged. The procedure returns discharge_sheet rows for one firm, filtered by date range or by
 * inv_no depending on @ddate, and by a name search. It joins in patient, bed, ward, discharge and
 * signer details.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdReportSectionModify
{
    public class DischargeSheetReportModify
    {
        #region DropProc
        /// <summary>
        /// Guarded drop; a failure is printed and swallowed, with nothing sent to SharedModify.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            //sp_DischargeSheetReportByDateRange
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DischargeSheetReportByDateRange%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DischargeSheetReportByDateRange  ");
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
        #endregion

        #region DischargeSheetReport
        /// <summary>
        /// The created procedure joins discharge_sheet to inpatient, member, discharge, bedrack and
        /// ward. It also joins userlist for the user, referer once per signer, and calendar once
        /// per date, each under its own alias.
        /// </summary>
        public void DischargeSheetReport()
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create procedure   sp_DischargeSheetReportByDateRange  (@ddate bit,@init datetime, @final datetime,@firm int,@inv_no varchar(11),@search varchar(50) ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select a.*, c.hospid, c.pname, c.address, b.bedno, b.ageday, c.telephone, d.bs_date, c.sex, c.dob, c.member,  ");
            // discharge_len is the length of h.dischargeno, with isnull putting a literal in its
            // place when the discharge join found no row.
            sb.Append(" l.particular as ward, len(isnull(h.dischargeno,'''')) as discharge_len, j.bs_date as bs_operation_date, ");
            sb.Append("  h.ddate as ad_discharge_date, i.bs_date as bs_discharge_date,  ");
            sb.Append("  b.ddate as ad_admit_date, b.contact, h.dischargeno,  ");
            sb.Append("  e.bs_date as bs_admit_date, f.referer, g.username,  ");
            sb.Append("  m.referer as consultant, m.regno as cons_nmc, o.bs_date as cons_bs_Date,  ");
            sb.Append("  n.referer as medical, n.regno as medi_nmc, p.bs_date as medi_bs_date,  ");
            sb.Append("  q.referer as consultant1, q.regno as cons_nmc1, r.bs_date as cons_bs_date1  ");
            sb.Append("  from discharge_sheet a  ");
            sb.Append("  left join inpatient b on a.ipdno=b.ipdno  ");
            sb.Append("  left join member c on b.hospid=c.hospid  ");
            sb.Append("  left join calendar d on a.ddate=d.ad_date  ");
            sb.Append("  left join calendar e on b.ddate=e.ad_date  ");
            sb.Append("  left join referer f on a.refid=f.refid  ");
            sb.Append("  left join userlist g on a.userid=g.userid  ");
            sb.Append("  left join discharge h on a.ipdno=h.ipdno  ");
            sb.Append("  left join calendar i on h.ddate=i.ad_date  ");
            sb.Append("  left join calendar j on a.operation_date=j.ad_date ");
            // The ward name is reached in two steps: the inpatient's bedno finds the bedrack row,
            // whose wardno finds the ward.
            sb.Append("  left join bedrack k on b.bedno=k.bedno ");
            sb.Append("  left join ward l on k.wardno=l.wardno ");
            // Three signers are read from referer: m via consid, n via mediid and q via consid1.
            // Each is paired with its own calendar join (o, p, r) for its date.
            sb.Append("  left join referer m on a.consid=m.refid  ");
            sb.Append("  left join referer n on a.mediid=n.refid  ");
            sb.Append("  left join calendar o on a.cons_date=o.ad_date  ");
            sb.Append("  left join calendar p on a.medi_date=p.ad_date  ");
            sb.Append("  left join referer q on a.consid1=q.refid  ");
            sb.Append("  left join calendar r on a.cons_date1=r.ad_date  ");
            sb.Append("  where  ");
            sb.Append("   ");
            // @ddate picks the filter: with 1, rows whose ddate falls in the inclusive range @init
            // to @final; with 0, rows matching @inv_no, where '0' means any, because the case then
            // compares a.inv_no with itself. For example, @ddate=0 with @inv_no='0' returns every
            // sheet of the firm that matches @search, @ddate=0 with a real inv_no returns that
            // sheet, and @ddate=1 ignores @inv_no.
            sb.Append("  ((a.ddate>=@init and a.ddate<=@final and @ddate =1) or (a.inv_no=case when @inv_no='0' then a.inv_no else @inv_no end  and @ddate=0)) ");
            sb.Append("   ");
            sb.Append("  and  ");
            sb.Append("  a.firm=@firm  ");
            // @search is matched anywhere in pname. An empty @search keeps every row with a
            // non-null pname, while rows without a member match are always excluded.
            sb.Append("  and c.pname like '%'+@search+'%' ");
            sb.Append("  ");
            // Rows are sorted by ddate, and ties on ddate are broken by inv_no.
            sb.Append("  order by a.ddate , a.inv_no  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" end ");
            sb.Append("  ");

            try
            {
                // The procedure text is sent with no parameter values, because its parameters are
                // only filled when the procedure is later executed.
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DischargeSheetReportByDateRange", 1, "Success", "api/DischargeSheetReport/Select", 186);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargeSheetReportByDateRange", 0, ex.Message, "api/DischargeSheetReport/Select", 186);
            }


        }
        #endregion

    }
}
