/*
 * Installs two SQL Server procedures that summarize an organization's member business for a date
 * range by category rather than by member. DropProc removes both. OrganizationStatementSummary
 * then creates the per-group procedure, and OrganizationStatementSum creates one that returns a
 * single total row over the same union. Each create records its outcome through
 * SharedModify.PostModifyLog, with status 1 or with status 0 and the exception message. CREATE
 * PROC fails on an existing name, so DropProc must run first.
 */
using System;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.OrganizationMemberReport
{
    public class PharmacyOrganizationStatementSummaryModify
    {
        /// <summary>
        /// Summary is dropped before Sum because the LIKE '%sp_OrganizationStatementSum%' check
        /// also matches sp_OrganizationStatementSummary; once Summary is gone, the second check
        /// only sees Sum. Each drop has its own try block, and failures are written to the console
        /// only.
        /// </summary>
        public void DropProc()
        {
            StringBuilder Qry = new StringBuilder();
            Qry.Append(" if exists (select name from sys.procedures ");
            Qry.Append(" where (name like '%" + "sp_OrganizationStatementSummary" + "%' ) ");
            Qry.Append(" ) ");
            Qry.Append(" begin ");
            Qry.Append(" drop proc sp_OrganizationStatementSummary   ");
            Qry.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            Qry.Clear();
            Qry.Append(" if exists (select name from sys.procedures ");
            Qry.Append(" where (name like '%" + "sp_OrganizationStatementSum" + "%' ) ");
            Qry.Append(" ) ");
            Qry.Append(" begin ");
            Qry.Append(" drop proc sp_OrganizationStatementSum   ");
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


        /// <summary>
        /// Creates sp_OrganizationStatementSummary, which returns one row per service group of OPD
        /// lines, plus one row for prescription sales and one for credit notes. The second and
        /// third SELECTs have no GROUP BY, so each always yields exactly one row, with NULL sums
        /// when nothing matches.
        /// </summary>
        public void OrganizationStatementSummary()
        {
            StringBuilder Qry = new StringBuilder();
            Qry.Append("    ");
            Qry.Append(" create proc sp_OrganizationStatementSummary @init datetime, @final datetime, @orgid int   ");
            Qry.Append(" as   ");
            Qry.Append(" begin   ");
            // Example OPD line with qty 2, rate 50, disc 10 and vat 13: it adds 100, 10, 11.7 and
            // 101.7 to its group's amount, discount, vat and Net.
            Qry.Append(" select c.groupname, cast(sum(a.qty*a.rate) as numeric(16,2)) as amount, cast(sum(a.qty*a.rate*a.disc/100) as numeric(16,2)) as discount,   ");
            Qry.Append(" cast(sum( ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 )as numeric(16,2)) as vat,   ");
            Qry.Append(" cast(sum(  (a.qty*a.rate)-(a.qty*a.rate*a.disc/100)+( ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 ) )as numeric(16,2)) as Net   ");
            // The LEFT JOINs keep lines whose service or group is missing; those lines fall under
            // a NULL groupname.
            Qry.Append(" from opdrec a  left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid   ");
            // An OPD line counts when the patient belongs to @orgid and the invoice is any credit
            // bill. This leg has no member-flag or billMode test.
            Qry.Append(" where a.hospid in (select hospid from member where orgid=@orgid)   ");
            Qry.Append(" and a.ddate between @init and @final   ");
            Qry.Append(" and a.inv_no in (select inv_no from opdbill where p_type='Credit')   ");
            // Grouping by grpid as well as groupname keeps two groups that share a name on
            // separate rows.
            Qry.Append(" group by c.groupname, c.grpid   ");
            Qry.Append(" Union    all   ");
            // Union column names come from the first SELECT, so the unnamed amount column still
            // comes out as amount.
            Qry.Append(" select 'PRECRIPTION DRUGS' AS GROUPNAME, cast(SUM(a.AMOUNT)as numeric(16,2)), cast(SUM(a.DISCOUNT) as numeric(16,2)) AS DISCOUNT,   ");
            Qry.Append(" cast(SUM(a.vat+isnull(a.vat_Free,0)) as numeric(16,2))  AS VAT,   ");
            // NET uses the same per-sale formula as the sales lines of
            // sp_OrganizationStatementSelect.
            Qry.Append(" cast(SUM((a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) ))as numeric(16,2)) AS NET   ");
            Qry.Append(" from sales a left join inpatient b on a.ipdno=b.ipdno where a.salestype<>'SC' AND (a.MEMBER=1 or b.member=1) AND a.HOSPID IN (SELECT HOSPID FROM MEMBER WHERE ORGID=@orgid )   ");
            Qry.Append(" and a.ddate between @init and @final   ");
            Qry.Append(" Union all   ");
            // Credit notes are negated so that summing all rows subtracts returns. This leg
            // excludes the 'VR' and 'YD' salestypes.
            Qry.Append(" select 'PRECRIPTION DRUGS RETURN' AS GROUPNAME, cast(SUM(-a.AMOUNT)as numeric(16,2)), cast(SUM(-a.DISCOUNT) as numeric(16,2)) AS DISCOUNT, cast(-SUM(VAT)as numeric(16,2)) AS VAT,   ");
            Qry.Append(" cast(-SUM(a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as numeric(16,2)) AS NET   ");
            Qry.Append(" from CRNOTE a left join inpatient b on a.ipdno=b.ipdno where (salestype<>'VR' AND SALESTYPE<>'YD') AND ( a.MEMBER=1 or b.member=1) AND a.HOSPID IN (SELECT HOSPID FROM MEMBER WHERE ORGID=@orgid)   ");
            Qry.Append(" and a.ddate between @init and @final   ");
            Qry.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
                SharedModify.PostModifyLog("sp_OrganizationStatementSummary", 1, "Success", "api/OrganizationStatementSummary", 
                    742);


            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OrganizationStatementSummary", 0, e.Message, "api/OrganizationStatementSummary",
                    742);
            }
        }


        /// <summary>
        /// Creates sp_OrganizationStatementSum, which repeats the Summary union as derived table A
        /// and sums its four columns into one row. A change to the grouping query must be made in
        /// both procedures to keep this total equal to the sum of the summary rows. SUM ignores the
        /// NULLs from empty legs, so the total covers whichever legs have data.
        /// </summary>
        public void OrganizationStatementSum()
        {
            StringBuilder Qry = new StringBuilder();
            Qry.Append("    ");
            Qry.Append(" create proc sp_OrganizationStatementSum @init datetime, @final datetime, @orgid int   ");
            Qry.Append(" as   ");
            Qry.Append(" begin   ");
            Qry.Append(" SELECT SUM(AMOUNT) AS AMOUNT, SUM(DISCOUNT) AS DISCOUNT, SUM(VAT) AS VAT, SUM(NET) AS NET   ");
            Qry.Append(" FROM (   ");
            Qry.Append(" select c.groupname, cast(sum(a.qty*a.rate) as numeric(16, 2)) as amount, cast(sum(a.qty*a.rate*a.disc/100) as numeric(16, 2)) as discount,   ");
            Qry.Append(" cast(sum( ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 ) as numeric(16, 2)) as vat,   ");
            Qry.Append(" cast(sum(  (a.qty*a.rate)-(a.qty*a.rate*a.disc/100)+( ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 ) ) as numeric(16, 2)) as Net   ");
            Qry.Append(" from opdrec a  left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid   ");
            Qry.Append(" where a.hospid in (select hospid from member where orgid=@orgid )   ");
            Qry.Append(" and a.ddate between @init and @final   ");
            Qry.Append(" and a.inv_no in (select inv_no from opdbill where p_type='Credit')   ");
            Qry.Append(" group by c.groupname, c.grpid   ");
            Qry.Append(" Union    all   ");
            Qry.Append(" select 'PRECRIPTION DRUGS' AS GROUPNAME, cast(SUM(a.AMOUNT) as numeric(16, 2)), cast(SUM(a.DISCOUNT) as numeric(16, 2)) AS DISCOUNT,   ");
            Qry.Append(" cast(SUM(a.vat+isnull(a.vat_Free,0)) as numeric(16, 2))  AS VAT,   ");
            Qry.Append(" cast(SUM((a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) )) as numeric(16, 2)) AS NET   ");
            Qry.Append(" from sales a left join inpatient b on a.ipdno=b.ipdno where a.salestype<>'SC' AND (a.MEMBER=1 or b.member=1) AND a.HOSPID IN (SELECT HOSPID FROM MEMBER WHERE ORGID=@orgid )   ");
            Qry.Append(" and a.ddate between @init and @final   ");
            Qry.Append(" Union all   ");
            Qry.Append(" select 'PRECRIPTION DRUGS RETURN' AS GROUPNAME, cast(SUM(-a.AMOUNT) as numeric(16, 2)), cast(SUM(-a.DISCOUNT) as numeric(16, 2)) AS DISCOUNT, cast(-SUM(VAT) as numeric(16, 2)) AS VAT,   ");
            Qry.Append(" cast(-SUM(a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as numeric(16, 2)) AS NET   ");
            Qry.Append(" from CRNOTE a left join inpatient b on a.ipdno=b.ipdno where (salestype<>'VR' AND SALESTYPE<>'YD') AND ( a.MEMBER=1 or b.member=1) AND a.HOSPID IN (SELECT HOSPID FROM MEMBER WHERE ORGID=@orgid )   ");
            // SQL Server requires the derived table to have an alias (A).
            Qry.Append(" and a.ddate between @init and @final) A   ");
            Qry.Append(" end   ");
            // Errors are written to the console and logged with status 0; nothing is rethrown.
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
                SharedModify.PostModifyLog("sp_OrganizationStatementSum", 1, "Success", "api/OrganizationStatementSum", 
                    742);


            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OrganizationStatementSum", 0, e.Message, "api/OrganizationStatementSum",
                    742);
            }
        }
    }
}
