/*
 * Installs sp_OrganizationStatementSelect, a SQL Server procedure that lists every line behind an
 * organization's member statement for a date range. The lines come from OPD service lines on
 * credit member bills, member pharmacy sales and member credit notes. DropProc removes any
 * existing copy, and OrganizationStatementSelect must run after it because CREATE PROC fails on an
 * existing name. The procedure walks a cursor over the qualifying member hospids, appends each
 * member's lines to a temporary table, and returns that table as one result set. The create
 * outcome is recorded through SharedModify.PostModifyLog with status 1, or with status 0 and the
 * exception message.
 */
using System;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System.Text;
using System.Linq;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.OrganizationMemberReport
{
    public class PharmacyOrganizationStatementModify
    {
        /// <summary>
        /// Drops the procedure if any name containing sp_OrganizationStatementSelect exists. Errors
        /// are written to the console only.
        /// </summary>
        public void DropProc()
        {
            StringBuilder Qry = new StringBuilder();
            Qry.Append(" if exists (select name from sys.procedures ");
            Qry.Append(" where (name like '%" + "sp_OrganizationStatementSelect" + "%' ) ");
            Qry.Append(" ) ");
            Qry.Append(" begin ");
            Qry.Append(" drop proc sp_OrganizationStatementSelect   ");
            Qry.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        public void OrganizationStatementSelect()
        {
            
            StringBuilder Qry = new StringBuilder();
            Qry.Append(" create  proc sp_OrganizationStatementSelect @init datetime, @final datetime, @orgid int     ");
            Qry.Append("  AS     ");
            Qry.Append("  BEGIN     ");
            // The temp table collects rows from every cursor pass, so the procedure returns one
            // result set instead of one per member. It is dropped at the end.
            Qry.Append("  CREATE TABLE #temptable (       ");
            Qry.Append("     hospid INT,       ");
            Qry.Append("     pname VARCHAR(50),       ");
            Qry.Append("     claim_code VARCHAR(30),       ");
            Qry.Append("     sn INT,       ");
            Qry.Append("     dt DATETIME,       ");
            Qry.Append("     inv VARCHAR(11),       ");
            Qry.Append("     ddate DATETIME,       ");
            Qry.Append("     bs_date VARCHAR(10),       ");
            Qry.Append("     inv_no VARCHAR(11),       ");
            Qry.Append("     servid INT,       ");
            Qry.Append("     servname VARCHAR(200),       ");
            Qry.Append("     amount NUMERIC(16,2),       ");
            Qry.Append("     discount NUMERIC(16,2),       ");
            Qry.Append("     Tax NUMERIC(16,2),       ");
            Qry.Append("     Total NUMERIC(16,2)       ");
            Qry.Append(" );       ");
            // The cursor selects members of @orgid with member = 1 that have at least one
            // qualifying row in any of the three sources. UNION removes duplicates, so each hospid
            // is visited once even if it has many bills.
            Qry.Append(" DECLARE @hospid NVARCHAR(255)     ");
            Qry.Append(" DECLARE TypeCursor CURSOR FOR      ");
            Qry.Append(" SELECT m.hospid     ");
            Qry.Append(" FROM member m     ");
            Qry.Append(" JOIN opdbill ob ON m.hospid = ob.hospid     ");
            Qry.Append(" WHERE ob.ddate BETWEEN @init AND @final     ");
            // This leg requires billMode 'Member' as well as a credit bill, the same filter the
            // insert applies to opdbill below.
            Qry.Append("   AND ob.billMode = 'Member'     ");
            Qry.Append("   AND ob.p_type = 'Credit'     ");
            Qry.Append("   AND m.orgid = @orgid     ");
            Qry.Append("   AND m.member = 1     ");
            Qry.Append(" UNION     ");
            Qry.Append(" SELECT m.hospid     ");
            Qry.Append(" FROM member m     ");
            Qry.Append(" JOIN sales s ON m.hospid = s.hospid     ");
            Qry.Append(" LEFT JOIN inpatient b ON s.ipdno = b.ipdno     ");
            Qry.Append(" WHERE (s.member = 1 OR b.member = 1)     ");
            Qry.Append("   AND s.salestype <> 'SC'     ");
            Qry.Append("   AND s.ddate BETWEEN @init AND @final     ");
            Qry.Append("   AND m.orgid = @orgid     ");
            Qry.Append("   AND m.member = 1     ");
            Qry.Append(" UNION     ");
            Qry.Append(" SELECT m.hospid     ");
            Qry.Append(" FROM member m     ");
            Qry.Append(" JOIN crnote c ON m.hospid = c.hospid     ");
            Qry.Append(" LEFT JOIN inpatient b ON c.ipdno = b.ipdno     ");
            Qry.Append(" WHERE (c.member = 1 OR b.member = 1)     ");
            // Credit notes count here only when salestype is 'UR' or 'XD', and the insert below
            // applies the same test.
            Qry.Append("   AND (c.salestype = 'UR' OR c.salestype = 'XD')     ");
            Qry.Append("   AND c.ddate BETWEEN @init AND @final     ");
            Qry.Append("   AND m.orgid = @orgid     ");
            Qry.Append("   AND m.member = 1     ");
            // This is a standard fetch loop. @@FETCH_STATUS stays 0 while a row was fetched, and
            // the FETCH at the end of the body advances to the next hospid.
            Qry.Append("  OPEN TypeCursor FETCH NEXT FROM TypeCursor INTO @hospid      ");
            Qry.Append("      ");
            Qry.Append(" WHILE @@FETCH_STATUS = 0     ");
            Qry.Append(" BEGIN      ");
            Qry.Append(" INSERT INTO #temptable                ");
            Qry.Append(" select a.hospid,e.pname,cast( d.claim_code as varchar(30)) as claim_code, a.sn, a.ddate as dt, a.inv_No as inv, a.ddate, b.bs_date,a.inv_no, a.servid, c.servname,       ");
            // Example OPD line with qty 2, rate 50, disc 10 and vat 13: amount is 100, discount is
            // 10, Tax is 11.7 on the discounted 90, and Total is 101.7.
            Qry.Append(" a.qty*a.rate as amount,       ");
            Qry.Append(" a.qty*a.rate*a.disc/100 as discount,       ");
            Qry.Append(" ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 as Tax,       ");
            Qry.Append(" ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100)+(((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100)) as Total       ");
            // The comma joins are inner joins, so an OPD line is left out when its date has no
            // calendar row or its service, bill or member row is missing.
            Qry.Append(" from opdrec a, calendar b, service c, opdbill d, member e       ");
            Qry.Append(" where a.hospid=@hospid       ");
            Qry.Append(" and a.ddate=b.ad_date       ");
            Qry.Append(" and a.servid=c.servid       ");
            Qry.Append(" and a.ddate between @init AND @final       ");
            Qry.Append(" and a.inv_no=d.inv_no       ");
            Qry.Append(" and a.hospid=e.hospid       ");
            Qry.Append(" and d.p_type='Credit'       ");
            Qry.Append(" and d.billMode='Member'       ");
            Qry.Append("        ");
            Qry.Append(" union all       ");
            Qry.Append("        ");
            // Each sale appears as one line with sn 1, servid 0 and a fixed service name. Total
            // adds freight, vat_Free and card charges, and subtracts discount, claim, rd, scheme,
            // extra and roundoff; ISNULL lets the optional columns count as 0.
            Qry.Append(" select a.hospid,d.pname,a.claim_code, 1 as sn, a.ddate as dt, a.inv_No as inv, a.ddate, b.bs_date,a.inv_no, 0 , 'PRESCRIPTION DRUGS' AS servname,       ");
            Qry.Append(" A.amount,       ");
            Qry.Append(" A.discount,       ");
            Qry.Append(" A.VAT as Tax,       ");
            Qry.Append(" (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) ) as Total       ");
            // The LEFT JOIN to calendar keeps sales whose date has no calendar row, leaving
            // bs_date NULL.
            Qry.Append(" from sales a left join calendar b on a.ddate=b.ad_date       ");
            Qry.Append(" left join inpatient c on a.ipdno=c.ipdno       ");
            Qry.Append(" left join member d on a.hospid=d.hospid       ");
            Qry.Append(" where a.hospid=@hospid       ");
            Qry.Append(" and a.ddate between @init and @final    ");
            Qry.Append(" and A.SALESTYPE<>'SC'       ");
            Qry.Append(" AND ( A.MEMBER=1 or c.member=1)       ");
            Qry.Append("        ");
            Qry.Append(" UNION all       ");
            Qry.Append("        ");
            // Credit notes use sn 2 and take the credit note number as inv. Every money column is
            // negated so that returns reduce totals when summed.
            Qry.Append(" select a.hospid,d.pname,a.claim_code, 2 as sn,a.ddate as dt, a.cr_No as inv,  a.ddate, b.bs_date,a.CR_NO AS inv_no, 0 , 'PRESCRIPTION DRUGS RETURN' AS servname,       ");
            Qry.Append(" -A.amount AS AMOUNT,       ");
            Qry.Append(" -A.discount AS DISCOUNT,       ");
            Qry.Append(" -A.VAT as Tax,       ");
            Qry.Append(" -(a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as Total       ");
            Qry.Append(" from CRNOTE a left join calendar b on a.ddate=b.ad_date       ");
            Qry.Append(" left join inpatient c on a.ipdno=c.ipdno       ");
            Qry.Append(" left join member d on a.hospid=d.hospid       ");
            Qry.Append(" where a.hospid=@hospid       ");
            Qry.Append(" and a.ddate between @init and @final   ");
            Qry.Append(" and ( A.SALESTYPE='UR' OR A.SALESTYPE='XD' )       ");
            Qry.Append(" AND ( A.MEMBER=1 or c.member=1)       ");
            // Sorts one member's combined lines by date, then by invoice, before they are
            // inserted.
            Qry.Append(" order by dt, inv       ");
            Qry.Append(" FETCH NEXT FROM TypeCursor INTO @hospid END     ");
            Qry.Append(" CLOSE TypeCursor DEALLOCATE TypeCursor     ");
            // Returns all collected rows. The explicit DROP then removes the temp table.
            Qry.Append(" SELECT * FROM #temptable     ");
            Qry.Append(" DROP TABLE #temptable     ");
            Qry.Append(" END  ");
            // Errors are written to the console and logged with status 0; nothing is rethrown.
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
                SharedModify.PostModifyLog("sp_OrganizationStatementSelect", 1, "Success", "api/OrganizationStatementSelect",
                    741);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OrganizationStatementSelect", 0, e.Message, "api/OrganizationStatementSelect",
                    741);
            }

        }
    }
}
