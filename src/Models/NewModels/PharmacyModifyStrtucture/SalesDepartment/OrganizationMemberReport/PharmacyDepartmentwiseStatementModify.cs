/*
 * Builds the T-SQL text for a reporting stored procedure and runs it against the database through
 * DapperHelper. The procedure lists credit charges for one department's members over a date range,
 * combining service bills, drug sales and drug returns. DropProc must run before
 * DepartmentwiseStatement, because CREATE PROC fails when a procedure of that name already exists.
 * Every failure is caught and written to the console, so neither method throws to its caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.OrganizationMemberReport
{
    public class PharmacyDepartmentwiseStatementModify
    {

        /// <summary>
        /// Drops sp_DepartmentwiseStatement if it exists. The existence test matches any procedure
        /// whose name contains that text, but the drop names the procedure exactly. Errors are only
        /// printed, so a failed drop shows up later as a failed create.
        /// </summary>
        public void DropProc()
        {
            StringBuilder objSB = new StringBuilder();

            // Each fragment starts and ends with spaces so that joining them cannot fuse keywords,
            // as "end" followed by "begin" would.
            objSB.Append(" if exists (select name from sys.procedures ");
            objSB.Append(" where (name like '%sp_DepartmentwiseStatement%' ) ");
            objSB.Append(" ) ");
            objSB.Append(" begin ");
            objSB.Append(" drop proc sp_DepartmentwiseStatement   ");
            objSB.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(objSB.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }
        /// <summary>
        /// Creates the procedure; the outcome is passed to SharedModify.PostModifyLog with 1 and
        /// "Success", or with 0 and the exception message.
        /// </summary>
        public void DepartmentwiseStatement()
        {
            StringBuilder objSB = new StringBuilder();

            objSB.Append(" create proc sp_DepartmentwiseStatement @init datetime, @final datetime, @dptid int   ");
            objSB.Append(" as   ");
            objSB.Append(" begin   ");
            // The temp table collects rows from every cursor pass so that one result set is
            // returned at the end; it exists only while the procedure runs.
            objSB.Append(" create table #temptable (   ");
            objSB.Append(" hospid INT,       ");
            objSB.Append(" pname VARCHAR(50),     ");
            objSB.Append(" ddate datetime,   ");
            objSB.Append(" bs_date varchar(10),   ");
            objSB.Append(" inv_no varchar(11),   ");
            objSB.Append(" servid int,   ");
            objSB.Append(" servname varchar(100),   ");
            objSB.Append(" amount numeric(16, 2),   ");
            objSB.Append(" discount numeric(16,2),   ");
            objSB.Append(" tax numeric(16,2),   ");
            objSB.Append(" total numeric(16,2)   ");
            objSB.Append(" );   ");
            objSB.Append(" DECLARE @hospid NVARCHAR(255)     ");
            // The cursor visits only members with dptid = @dptid and member = 1 who have at least
            // one qualifying bill, sale or credit note in the range. Other members get no pass at
            // all.
            objSB.Append(" DECLARE TypeCursor CURSOR FOR    ");
            objSB.Append(" SELECT hospid   ");
            objSB.Append(" FROM member   ");
            objSB.Append(" WHERE dptid = @dptid   ");
            objSB.Append("   AND member = 1   ");
            objSB.Append("   AND hospid IN (   ");
            objSB.Append("     SELECT hospid   ");
            objSB.Append("     FROM opdbill   ");
            objSB.Append("     WHERE ddate BETWEEN @init and @final   ");
            objSB.Append("       AND billMode = 'Member'   ");
            objSB.Append("       AND p_type = 'Credit'   ");
            objSB.Append("     UNION   ");
            objSB.Append("     SELECT hospid   ");
            objSB.Append("     FROM sales   ");
            objSB.Append("     WHERE member = 1   ");
            objSB.Append("       AND salestype = 'SR'   ");
            objSB.Append("       AND ddate BETWEEN @init and @final   ");
            objSB.Append("     UNION   ");
            objSB.Append("     SELECT hospid   ");
            objSB.Append("     FROM CRNOTE   ");
            objSB.Append("     WHERE member = 1   ");
            objSB.Append("       AND (salestype = 'UR' OR salestype = 'XD')   ");
            objSB.Append("       AND ddate BETWEEN @init and @final   ");
            objSB.Append("   );   ");
            objSB.Append("  OPEN TypeCursor FETCH NEXT FROM TypeCursor INTO @hospid      ");
            objSB.Append("    ");
            objSB.Append(" WHILE @@FETCH_STATUS = 0     ");
            objSB.Append(" BEGIN      ");
            objSB.Append(" INSERT INTO #temptable    ");
            // Tax is charged on the amount after discount. For example, qty 2, rate 50, disc 10
            // and vat 13 give amount 100, discount 10, tax (100 - 10) * 13 / 100 = 11.7 and total
            // 101.7.
            objSB.Append(" select a.hospid, m.pname, a.ddate, b.bs_date,a.inv_no, a.servid, c.servname,   ");
            objSB.Append(" a.qty*a.rate as amount,   ");
            objSB.Append(" a.qty*a.rate*a.disc/100 as discount,   ");
            objSB.Append(" ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 as tax,   ");
            objSB.Append(" ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100)+(((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100)) as total   ");
            objSB.Append(" from opdrec a, calendar b, service c, opdbill d, member m   ");
            objSB.Append(" where a.hospid=@hospid   ");
            objSB.Append(" and a.ddate=b.ad_date   ");
            objSB.Append(" and a.servid=c.servid   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            objSB.Append(" and a.inv_no=d.inv_no   ");
            objSB.Append(" and a.hospid=m.hospid   ");
            objSB.Append(" and d.p_type='Credit'   ");
            objSB.Append(" and d.billMode='Member'   ");
            objSB.Append("    ");
            objSB.Append(" UNION all   ");
            objSB.Append("    ");
            // Sales rows have no service, so servid is 0, the name is fixed text and tax is 0.
            objSB.Append(" select a.hospid, m.pname, a.ddate, b.bs_date,a.inv_no, 0 , 'PRESCRIPTION DRUGS' AS servname,   ");
            objSB.Append(" A.amount,   ");
            objSB.Append(" A.discount,   ");
            objSB.Append(" 0 as Tax,   ");
            objSB.Append(" (A.AMOUNT-A.DISCOUNT) as Total   ");
            objSB.Append(" from sales a, calendar b, member m   ");
            objSB.Append(" where a.hospid=@hospid   ");
            objSB.Append(" and a.ddate=b.ad_date   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            objSB.Append(" and a.hospid=m.hospid   ");
            objSB.Append(" and A.SALESTYPE='SR'   ");
            objSB.Append(" AND A.MEMBER=1   ");
            objSB.Append("    ");
            objSB.Append(" UNION all   ");
            objSB.Append("    ");
            // Credit-note rows are negated and carry CR_NO as the invoice number, so summing total
            // over the result nets returns against charges.
            objSB.Append(" select a.hospid, m.pname, a.ddate, b.bs_date,a.CR_NO AS inv_no, 0 , 'PRESCRIPTION DRUGS RETURN' AS servname,   ");
            objSB.Append(" -A.amount AS AMOUNT,   ");
            objSB.Append(" -A.discount AS DISCOUNT,   ");
            objSB.Append(" 0 as Tax,   ");
            objSB.Append(" -(A.AMOUNT-A.DISCOUNT) as Total   ");
            objSB.Append(" from CRNOTE a, calendar b, member m   ");
            objSB.Append(" where a.hospid=@hospid   ");
            objSB.Append(" and a.ddate=b.ad_date   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            objSB.Append(" and a.hospid=m.hospid   ");
            objSB.Append(" and (A.SALESTYPE='UR' OR A.SALESTYPE='XD')   ");
            objSB.Append(" AND A.MEMBER=1   ");
            // The next fetch sits at the end of the loop body, after the insert; once no row is
            // left, @@FETCH_STATUS is no longer 0 and the loop ends.
            objSB.Append(" FETCH NEXT FROM TypeCursor INTO @hospid END     ");
            objSB.Append(" CLOSE TypeCursor DEALLOCATE TypeCursor     ");
            objSB.Append(" SELECT * FROM #temptable     ");
            objSB.Append(" end   ");
            objSB.Append("     ");
            objSB.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(objSB.ToString());
                SharedModify.PostModifyLog("sp_DepartmentwiseStatement", 1, "Success", "api/DepartmentwiseStatement", 745);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_DepartmentwiseStatement", 0, ex.Message, "api/DepartmentwiseStatement", 745);
            }
        }
    }

}
