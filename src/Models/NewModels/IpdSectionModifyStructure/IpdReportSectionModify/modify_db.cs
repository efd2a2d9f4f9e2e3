/*
 * Installs SQL Server stored procedures for inpatient bed reports by sending each CREATE or DROP
 * text through DapperHelper.ExecuteSqlStatement. Each class has a DropProc method that removes its
 * procedures if present, and DailyCensusReportModify adds one method per CREATE statement;
 * DropProc must run before them, because CREATE fails while a procedure of that name still exists.
 * When run, sp_DailyCensusPatientSummary and sp_DailyCensusWardSummary rebuild the permanent work
 * tables tBedRack1, tBedRacks1 and tBedDetail1, and the other three procedures read tBedDetail1 as
 * those runs last left it. Errors are printed to the console, not thrown, and the create methods
 * also record the outcome through SharedModify.PostModifyLog.
 */
namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdReportSectionModify
{
    using belmedor.api.Belmedor.Helpers;
    using System;
    using System.Linq;
    using System.Text;

    public class BedTransferReportModify
    {
        /// <summary>
        /// Drops sp_bedtransferreport only when sys.procedures has a name containing that text, so
        /// running it on a database without the procedure does not raise an error; any exception is
        /// printed and swallowed.
        /// </summary>
        public void DropProc()
        {
            StringBuilder query = new StringBuilder();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_bedtransferreport%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_bedtransferreport  ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void BedTransferreport()
        {
            StringBuilder query = new StringBuilder();
            
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Drops and recreates the five daily census procedures, which share the tBedDetail1 work
    /// table.
    /// </summary>
    public class DailyCensusReportModify
    {
        /// <summary>
        /// Runs five guarded drops, each in its own try block, so a failure on one procedure is
        /// printed and the remaining drops still run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder query = new StringBuilder();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_DailyCensusPatientSummary%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_DailyCensusPatientSummary  ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // The same builder is reused, so it is cleared first; otherwise the next statement
            // would be appended to the previous drop text.
            query.Clear();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_DailyCensusWardSummary%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_DailyCensusWardSummary  ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            query.Clear();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_GetTotalBed%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_GetTotalBed  ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            query.Clear();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_DailyCensusWardwiseDbClick%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_DailyCensusWardwiseDbClick  ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            query.Clear();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_DailyCensusRefererDbClick%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_DailyCensusRefererDbClick  ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates sp_DailyCensusPatientSummary, which takes a census date, rebuilds the work
        /// tables for that date and returns one row per occupied bed with patient, referer and ward
        /// details.
        /// </summary>
        public void DailyCensusPatientSummary()
        {
            StringBuilder query = new StringBuilder();

            query.Append("  create proc sp_DailyCensusPatientSummary @ddate datetime ");
            query.Append(" as ");
            query.Append(" begin ");
            query.Append(" begin try  ");
            // The transaction spans the table drops and SELECT INTO steps, so an error partway
            // through rolls back the partial set of work tables.
            query.Append(" \t\t\tbegin transaction  ");
            // These are permanent tables shared with the other census procedures, not session temp
            // tables; they are dropped first because SELECT INTO fails when its target table
            // already exists.
            query.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            query.Append("  WHERE TABLE_NAME = 'tBedRack1') ");
            query.Append("  DROP TABLE tBedRack1 ");
            query.Append("   ");
            query.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            query.Append("  WHERE TABLE_NAME = 'tBedRackS1') ");
            query.Append("  DROP TABLE tBedRackS1 ");
            query.Append("  ");
            query.Append("  ");
            query.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            query.Append("  WHERE TABLE_NAME = 'tBedDetail1') ");
            query.Append("  DROP TABLE tBedDetail1 ");
            query.Append("  ");
            // Keeps unbooked bed records (booked 0 or null) dated on or before @ddate, for
            // patients admitted by @ddate and not discharged by it, giving each current
            // inpatient's bed history up to the census date.
            query.Append(" select ddate, billtime, ipdno, bedno  ");
            query.Append("  into  tBedRack1 ");
            query.Append("  from bedrec  ");
            query.Append("  where (booked=0 or booked is null ) and  ");
            query.Append("  ddate<=@ddate and  ");
            query.Append("  ipdno  in  ");
            query.Append("  ( select b.ipdno from inpatient b where ddate<=@ddate ");
            query.Append("  and ipdno not in (select ipdno from discharge where ddate<=@ddate ) )  ");
            query.Append("  order by ipdno, ddate  ");
            // For each patient, finds the latest moment in that history as date plus billtime; for
            // example, rows at day 1 08:00 in bed 4 and day 3 14:00 in bed 9 give day 3 14:00.
            query.Append("  select max(ddate+billtime) as ddate, max(billtime) as billtime, ipdno  ");
            query.Append("  into tBedRacks1 from tBedRack1 group by ipdno  ");
            query.Append("  ");
            query.Append("  ");
            // Looks up the bed whose record time equals that latest moment, so tBedDetail1 ends
            // with one row per current patient holding the bed they occupy on the census date.
            query.Append("  select ddate, billtime, ipdno , (select bedno from tBedRack1 where a.ddate= (ddate+billtime) and a.ipdno=ipdno ) as bedno  ");
            query.Append("  into tBedDetail1 from tBedRacks1 a order by bedno  ");
            query.Append("  ");
            query.Append("  ");
            // Age in whole years is ageday divided by 365 and cast to int; for example, 7300 days
            // gives 20 and 7299 days gives 19.
            query.Append("  select b.ddate as admitdate, e.bs_date,  z.ipdno, c.pname, c.address, c.telephone, c.sex, cast( b.ageday/365 as int) as age,  b.refid, d.referer, g.particular as ward, a.bedno, b.hospid  ");
            query.Append("  from bedrack a  ");
            query.Append("  left join tBedDetail1 z on a.bedno=z.bedno  ");
            query.Append("  left join inpatient b on z.ipdno=b.ipdno  ");
            query.Append("  left join member c on b.hospid=c.hospid  ");
            query.Append("  left join referer d on b.refid=d.refid  ");
            query.Append("  left join calendar e on b.ddate=e.ad_date  ");
            query.Append("  left join bedrack f on A.bedno=f.bedno  ");
            query.Append("  left join ward g on f.wardno=g.wardno  ");
            // Only beds matched to a current patient survive, and the pattern match on pname also
            // drops rows whose member record has no name.
            query.Append("  where 1=1 and z.ipdno is not null  ");
            query.Append("  and c.pname like '%%' ");
            query.Append("  order by a.bedno  ");
            query.Append("  commit transaction ");
            query.Append(" \t end try  ");
            // The catch re-raises the original message at severity 16, so the caller receives an
            // error instead of an empty result.
            query.Append(" \tbegin catch  ");
            query.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            query.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            query.Append("  ");
            query.Append("     raiserror(@err_msg,16,1) ");
            query.Append(" \t\trollback transaction ");
            query.Append(" \t ");
            query.Append(" \t\t\tend catch ");
            query.Append("  end ");

            // On success the log gets status 1 and "Success"; on failure it gets status 0 and the
            // exception message, with the same procedure name and route.
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DailyCensusPatientSummary", 1, "Success", "api/IpdSection/DailyCensusReport/Select", 188);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DailyCensusPatientSummary", 0, ex.Message, "api/IpdSection/DailyCensusReport/Select", 188);
            }
        }
        public void DailyCensusWardSummary()
        {
            StringBuilder query = new StringBuilder();

            query.Append("  CREATE procedure sp_DailyCensusWardSummary @ddate datetime ");
            query.Append("  as  ");
            query.Append("  begin  ");
            query.Append("  \tbegin try  ");
            query.Append(" \t\t\tbegin transaction  ");
            query.Append("  ");
            query.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            query.Append("  WHERE TABLE_NAME = 'tBedRack1') ");
            query.Append("  DROP TABLE tBedRack1 ");
            query.Append("   IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            query.Append("  WHERE TABLE_NAME = 'tBedRackS1') ");
            query.Append("  DROP TABLE tBedRackS1 ");
            query.Append("  ");
            query.Append("   IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            query.Append("  WHERE TABLE_NAME = 'tBedDetail1') ");
            query.Append("  DROP TABLE tBedDetail1 ");
            query.Append(" select ddate, billtime, ipdno, bedno  ");
            query.Append("  into  tBedRack1 ");
            query.Append("  from bedrec  ");
            query.Append("  where (booked=0 or booked is null ) and  ");
            query.Append("  ddate<=@ddate and  ");
            query.Append("  ipdno  in  ");
            query.Append("  ( select b.ipdno from inpatient b where ddate<=@ddate ");
            query.Append("  and ipdno not in (select ipdno from discharge where ddate<=@ddate ) )  ");
            query.Append("  order by ipdno, ddate  ");
            query.Append("  ");
            query.Append("   select max(ddate+billtime) as ddate, max(billtime) as billtime, ipdno  ");
            query.Append("  into tBedRacks1 from tBedRack1 group by ipdno  ");
            query.Append("  ");
            query.Append("  ");
            query.Append("  select ddate, billtime, ipdno , (select bedno from tBedRack1 where a.ddate= (ddate+billtime) and a.ipdno=ipdno ) as bedno  ");
            query.Append("  into tBedDetail1 from tBedRacks1 a order by bedno  ");
            query.Append("  ");
            query.Append("  ");
            // For each ward, Total counts its beds in bedrack, Occupaid is the count of current
            // patients in those beds, and Vaccant is the difference; for example, 10 beds with 7
            // patients gives 10, 7, 3.
            query.Append("  select 1 as sn, a.wardno, a.particular, COUNT(b.bedno) as Total, ISNULL(c.cnt,0) as Occupaid, COUNT(b.bedno)- ISNULL(c.cnt,0) as Vaccant  ");
            query.Append("  from ward a  ");
            query.Append("  left join bedrack b on a.wardno=b.wardno   ");
            query.Append("  left join  ");
            // Occupancy per ward comes from mapping each tBedDetail1 bed back to its ward through
            // bedrack; a ward with no patients gets no row here, so ISNULL turns its count into 0.
            query.Append("  (select d.wardno, COUNT(*) as cnt from tbeddetail1 c left join bedrack d on c.bedno=d.bedno group by d.wardno ) c   ");
            query.Append("  on a.wardno=c.wardno  ");
            query.Append("  group by a.wardno, a.particular, c.cnt   ");
            query.Append("  union all  ");
            // Repeats the per-ward query as a subquery and sums it into one row with sn 2, which
            // the final ordering on sn places after every ward row.
            query.Append("  select 2 as sn, null as wardno, 'Total' as particular, sum(total) as Total, sum(Occupaid) as Occupaid, sum(Vaccant) as Vaccant   ");
            query.Append("  from (  ");
            query.Append("  select a.wardno, a.particular, COUNT(b.bedno) as Total, ISNULL(c.cnt,0) as Occupaid, COUNT(b.bedno)- ISNULL(c.cnt,0) as Vaccant  ");
            query.Append("  from ward a  ");
            query.Append("  left join bedrack b on a.wardno=b.wardno   ");
            query.Append("  left join  ");
            query.Append("  (select d.wardno, COUNT(*) as cnt from tbeddetail1 c left join bedrack d on c.bedno=d.bedno group by d.wardno ) c   ");
            query.Append("  on a.wardno=c.wardno  ");
            query.Append("  group by a.wardno, a.particular, c.cnt  ) a  ");
            query.Append("  order by sn, a.wardno  ");
            query.Append("  ");
            query.Append("   commit transaction ");
            query.Append(" \t end try  ");
            query.Append(" \tbegin catch  ");
            query.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            query.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            query.Append("  ");
            query.Append("     raiserror(@err_msg,16,1) ");
            query.Append(" \t\trollback transaction ");
            query.Append(" \t ");
            query.Append(" \t\t\tend catch ");
            query.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DailyCensusWardSummary", 1, "Success", "api/IpdSection/DailyCensusReport/WardwiseSelect", 188);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DailyCensusWardSummary", 0, ex.Message, "api/IpdSection/DailyCensusReport/WardwiseSelect", 188);
            }
        }
        /// <summary>
        /// Creates sp_GetTotalBed, which takes no date and therefore reports occupancy from
        /// whatever tBedDetail1 the most recent census run produced.
        /// </summary>
        public void GetTotalBed()
        {
            StringBuilder query = new StringBuilder();

            query.Append(" CREATE procedure sp_GetTotalBed ");
            query.Append(" as ");
            query.Append(" begin ");
            query.Append("  ");
            query.Append("  select sum(total) as Total, sum(Occupaid) as Occupaid, sum(Vaccant) ");
            query.Append("   as Vaccant   ");
            query.Append("  from (  ");
            // Uses the same per-ward Total, Occupaid and Vaccant calculation as the ward summary,
            // then sums across wards into a single row; with wards of 10/7 and 5/2 it returns 15,
            // 9, 6.
            query.Append("  select  COUNT(b.bedno) as Total, ISNULL(c.cnt,0) as Occupaid, COUNT(b.bedno)- ISNULL(c.cnt,0) as Vaccant  ");
            query.Append("  from ward a  ");
            query.Append("  left join bedrack b on a.wardno=b.wardno   ");
            query.Append("  left join  ");
            query.Append("  (select d.wardno, COUNT(*) as cnt from tbeddetail1 c left join bedrack d on c.bedno=d.bedno group by d.wardno ) c   ");
            query.Append("  on a.wardno=c.wardno  ");
            query.Append("  group by a.wardno, a.particular, c.cnt  ) a  ");
            query.Append("  order by total ");
            query.Append("  ");
            query.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModifyStructure.SharedModify.PostModifyLog("sp_GetTotalBed", 1, "Success", "api/IpdSection/DailyCensusReport/Bed/Total", 188);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_GetTotalBed", 0, ex.Message, "api/IpdSection/DailyCensusReport/Bed/Total", 188);
            }
        }

        /// <summary>
        /// Creates sp_DailyCensusWardwiseDbClick, which lists every bed in a ward with its current
        /// occupant from tBedDetail1; vacant beds appear with null patient columns.
        /// </summary>
        public void DailyCensusWardwiseDbClick()
        {
            StringBuilder query = new StringBuilder();

            query.Append(" CREATE proc sp_DailyCensusWardwiseDbClick @wardno int   ");
            query.Append(" as   ");
            query.Append(" begin   ");
            query.Append(" select b.ddate as admitdate, e.bs_date, a.bedno, z.ipdno, c.pname, b.refid, d.referer, g.particular as ward    ");
            query.Append("  from bedrack a    ");
            query.Append("  left join tBedDetail1 z on a.bedno=z.bedno    ");
            query.Append("  left join inpatient b on z.ipdno=b.ipdno    ");
            query.Append("  left join member c on b.hospid=c.hospid    ");
            query.Append("  left join referer d on b.refid=d.refid    ");
            query.Append("  left join calendar e on b.ddate=e.ad_date    ");
            query.Append("  left join bedrack f on A.bedno=f.bedno    ");
            query.Append("  left join ward g on f.wardno=g.wardno    ");
            // A @wardno of 0 turns the filter into a comparison of the ward with itself, returning
            // all wards; any other value, such as 3, keeps only beds in ward 3.
            query.Append("  where g.wardno=case when @wardno =0 then g.wardno else @wardno end     ");
            query.Append("  order by a.bedno    ");
            query.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DailyCensusWardwiseDbClick", 1, "Success", "api/DailyCensusWardwiseDbClick", 188);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DailyCensusWardwiseDbClick", 0, ex.Message, "api/DailyCensusWardwiseDbClick", 188);
            }
        }

        /// <summary>
        /// Creates sp_DailyCensusRefererDbClick, which returns occupied-bed rows from tBedDetail1
        /// for one referer or all, each carrying the same admission, discharge, death and bed
        /// counts for a date range.
        /// </summary>
        public void DailyCensusRefererDbClick()
        {
            StringBuilder query = new StringBuilder();

            query.Append(" CREATE proc sp_DailyCensusRefererDbClick @init datetime,@final datetime,@firm int,@refid int    ");
            query.Append(" as   ");
            query.Append(" begin   ");
            // The Summary expression computes each count once; its values do not depend on the bed
            // rows they are attached to.
            query.Append(" WITH Summary AS (   ");
            query.Append("     SELECT    ");
            // BETWEEN includes both ends, so records dated exactly @init or @final are counted.
            query.Append("         (SELECT Count(*) FROM inpatient WHERE ddate between @init and @final) AS admission,   ");
            // A discharge counts as a death only for the two listed discharge_type texts; every
            // other discharge type, including one outside both texts, counts as a plain discharge.
            query.Append("         (SELECT Count(*) FROM discharge WHERE ddate between @init and @final AND (discharge_type <> 'Dead after 48 Hour' AND discharge_type <> 'Dead with in 48 Hour')) AS discharge,   ");
            query.Append("         (SELECT Count(*) FROM discharge WHERE ddate between @init and @final AND (discharge_type = 'Dead after 48 Hour' OR discharge_type = 'Dead with in 48 Hour')) AS death,   ");
            query.Append("         (SELECT count(*) FROM bedrack) AS totalbed,   ");
            // These bed counts read bedrack.ipdno directly, not tBedDetail1, so reserve and Vacant
            // reflect the bed table's current state; for example, 40 beds with 25 holding an ipdno
            // above 0 gives Vacant 15.
            query.Append("         (SELECT count(*) FROM bedrack WHERE ipdno > 0) AS reserve,   ");
            query.Append("         ISNULL((SELECT count(*) FROM bedrack), 0) - ISNULL((SELECT count(*) FROM bedrack WHERE ipdno > 0), 0) AS Vacant   ");
            query.Append("     FROM firms a   ");
            // Summary yields one row per active firm whose firm value equals @firm.
            query.Append("     WHERE a.active = 1 AND firm = @firm     ");
            query.Append(" )   ");
            query.Append(" SELECT    ");
            query.Append("     b.ddate AS admitdate,    ");
            query.Append("     e.bs_date,    ");
            query.Append("     a.bedno,    ");
            query.Append("     dbo.fn_AgeDay(b.ageday) AS age,    ");
            query.Append("     SUBSTRING(c.sex, 1, 1) AS SEX,    ");
            query.Append("     z.ipdno,    ");
            query.Append("     c.pname,    ");
            query.Append("     b.refid,    ");
            query.Append("     d.referer,    ");
            query.Append("     g.particular AS ward,   ");
            query.Append("     s.admission,   ");
            query.Append("     s.discharge,   ");
            query.Append("     s.death,   ");
            query.Append("     s.totalbed,   ");
            query.Append("     s.reserve,   ");
            query.Append("     s.Vacant   ");
            query.Append(" FROM bedrack a   ");
            query.Append(" LEFT JOIN tBedDetail1 z ON a.bedno = z.bedno   ");
            query.Append(" LEFT JOIN inpatient b ON z.ipdno = b.ipdno   ");
            query.Append(" LEFT JOIN member c ON b.hospid = c.hospid   ");
            query.Append(" LEFT JOIN referer d ON b.refid = d.refid   ");
            query.Append(" LEFT JOIN calendar e ON b.ddate = e.ad_date   ");
            query.Append(" LEFT JOIN bedrack f ON A.bedno = f.bedno   ");
            query.Append(" LEFT JOIN ward g ON f.wardno = g.wardno   ");
            // Because every bed row is crossed with Summary, a @firm that matches no active firm
            // leaves the whole result empty.
            query.Append(" CROSS JOIN Summary s   ");
            query.Append(" WHERE 1 = 1    ");
            // Beds marked Inactive are hidden unless a current patient is in them.
            query.Append(" AND (f.remarkstype <> 'Inactive' OR ISNULL(z.ipdno, 0) > 0)   ");
            // A @refid of 0 compares refid with itself, which keeps every row whose inpatient has
            // a non-null refid; vacant beds have no inpatient row and so drop out here.
            query.Append(" AND b.refid = case when @refid=0 then b.refid else @refid end    ");
            query.Append(" ORDER BY a.bedno;   ");
            query.Append(" end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DailyCensusRefererDbClick", 1, "Success", "api/DailyCensusRefererDbClick", 188);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DailyCensusRefererDbClick", 0, ex.Message, "api/DailyCensusRefererDbClick", 188);
            }
        }
    }
}
