/*
 * Installs three reporting procedures: a substring search over SECTOR, a per-company or
 * per-product sales and returns breakdown for one sector, and a single-row total of the same kind
 * of figures. DropProc removes all three, each in its own batch with its error caught, so one
 * failed drop does not stop the next. It must run before the three create methods, since CREATE
 * fails for an existing name. Each create method logs status 1 or the exception text with status 0
 * through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class StockMISModifySector
    {
        public void DropProc()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(@" if exists (select name from sys.procedures ");
            _Sql.Append(@" where (name like '%sp_SECTORSelect%' ) ");
            _Sql.Append(@" ) ");
            _Sql.Append(@" begin ");
            _Sql.Append(@" drop proc sp_SECTORSelect   ");
            _Sql.Append(@" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Clearing and reusing the builder sends each drop as a separate batch, so its IF
            // EXISTS test and DROP apply to one procedure only.
            _Sql.Clear();
            _Sql.Append(@" if exists (select name from sys.procedures ");
            _Sql.Append(@" where (name like '%sp_StockMISSector%' ) ");
            _Sql.Append(@" ) ");
            _Sql.Append(@" begin ");
            _Sql.Append(@" drop proc sp_StockMISSector   ");
            _Sql.Append(@" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // The pattern '%sp_StockMISSector%' above also matches sp_StockMISSectorSum, so the
            // second batch can already see it exists.
            _Sql.Clear();
            _Sql.Append(@" if exists (select name from sys.procedures ");
            _Sql.Append(@" where (name like '%sp_StockMISSectorSum%' ) ");
            _Sql.Append(@" ) ");
            _Sql.Append(@" begin ");
            _Sql.Append(@" drop proc sp_StockMISSectorSum   ");
            _Sql.Append(@" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void SectorSelect()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(@" ");
            // Matches sector names that contain @search anywhere. An empty string returns every
            // row with a non-NULL sector, while a NULL @search makes the pattern NULL and returns
            // no rows.
            _Sql.Append(@" CREATE procedure sp_SECTORSelect @search varchar(50) ");
            _Sql.Append(@" as ");
            _Sql.Append(@" begin  ");
            _Sql.Append(@" select * from SECTOR where sector like '%'+@search+'%' ");
            _Sql.Append(@" END ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
                SharedModify.PostModifyLog("sp_SECTORSelect", 1, "Success", "api/Sector", 963);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SECTORSelect", 0, ex.Message, "api/Sector", 963);
            }
        }


        public void StockMISSectorSelect()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(@" ");
            // @type chooses the grouping: 'Company' or 'Product' runs one of the two blocks below.
            // Any other value runs neither block, so no result set comes back. Both blocks filter
            // by sector, firm and an inclusive date range; a @final holding midnight leaves out
            // rows later on that day.
            _Sql.Append(@" CREATE proc   sp_StockMISSector @init datetime , @final datetime ,@sect_code int, @firm int,@type varchar(10) ");
            _Sql.Append(@" as ");
            _Sql.Append(@" begin  ");
            _Sql.Append(@" if @type='Company' ");
            _Sql.Append(@" begin ");
            // Produces one row per company in cmplist. Each amount is a correlated subquery tied
            // to this company through drug.compcode, so its GROUP BY yields at most one group and
            // the subquery stays scalar. ISNULL turns a company with no matching rows into 0.
            _Sql.Append(@" select a.compcode as code, a.compname as particular, ");
            // The sales value counts free units at full rate, (qty+free)*rate, and leaves out
            // salestype 'SC'. For qty 10, free 2 and rate 5, this gives 60.
            _Sql.Append(@" isnull( (select sum((b.qty+b.free)*b.rate) from salrec b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            // The LEFT JOIN to ac_code acts like an inner join here. A row whose pt_code has no
            // ac_code match has a NULL sect_code, fails this test and is not counted.
            _Sql.Append(@" where a.compcode=c.compcode and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and b.salestype<>'SC' ");
            _Sql.Append(@" group by c.compcode),0) as sales, ");
            _Sql.Append(@" ");
            // Returns of types 'WR' and 'UR' are valued the same way as sales, at (qty+free)*rate.
            _Sql.Append(@" isnull( (select sum((b.qty+b.free)*b.rate) from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.compcode=c.compcode and d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='WR' or b.salestype='UR') ");
            _Sql.Append(@" group by c.compcode),0) as Salretu, ");
            _Sql.Append(@" ");
            // Returns of types 'ZD' and 'XD' count only qty and deduct the share cc/(100+cc) of
            // their value. For qty 10, rate 5 and cc 10, that is 50 - 50*10/110, about 45.45.
            _Sql.Append(@" isnull( (select sum( (b.qty*b.rate)-(b.qty*b.rate*b.cc/(100+b.CC) ) ) from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.compcode=c.compcode and d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='ZD' or b.salestype='XD') ");
            _Sql.Append(@" group by c.compcode),0) as SalretuExp, ");
            _Sql.Append(@" ");
            // Net repeats the three subqueries because a SELECT cannot refer to its own column
            // aliases. It is sales minus both return amounts; for example, sales 100 with returns
            // 15 and 45.45 gives 39.55.
            _Sql.Append(@" isnull( (select sum((b.qty+b.free)*b.rate) from salrec b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.compcode=c.compcode and d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and b.salestype<>'SC' ");
            _Sql.Append(@" group by c.compcode),0) ");
            _Sql.Append(@" - ");
            _Sql.Append(@" isnull( (select sum((b.qty+b.free)*b.rate) from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.compcode=c.compcode and d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='WR' or b.salestype='UR') ");
            _Sql.Append(@" group by c.compcode),0)- ");
            _Sql.Append(@" isnull( (select sum( (b.qty*b.rate)-(b.qty*b.rate*b.cc/(100+b.CC) ) ) from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.compcode=c.compcode and d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='ZD' or b.salestype='XD') ");
            _Sql.Append(@" group by c.compcode),0) as Net ");
            _Sql.Append(@" ");
            _Sql.Append(@" ");
            _Sql.Append(@" from cmplist a ");
            _Sql.Append(@" ");
            // A company is listed only if it has at least one non-'SC' sale, or a return of type
            // WR, UR, XD or ZD, for the sector, firm and period. Companies with none are left out
            // rather than shown with zeros.
            _Sql.Append(@" where  ( a.compcode in (select c.compcode from salrec b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.compcode=c.compcode and d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and b.salestype<>'SC' ");
            _Sql.Append(@" group by c.compcode)  ");
            _Sql.Append(@" ");
            _Sql.Append(@" or  ");
            _Sql.Append(@" ");
            _Sql.Append(@" a.compcode in (select c.compcode from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.compcode=c.compcode and d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='WR' OR B.SALESTYPE='UR' OR B.SALESTYPE='XD' OR B.SALESTYPE='ZD'  ) ");
            _Sql.Append(@" group by c.compcode)  ");
            _Sql.Append(@" ) ");
            _Sql.Append(@" ");
            _Sql.Append(@" ORDER BY A.COMPNAME ");
            _Sql.Append(@" end ");
            _Sql.Append(@" ");
            _Sql.Append(@" if @type='Product' ");
            _Sql.Append(@" begin ");
            // Computes the same four amounts per drug row, matched directly on md_code in salrec
            // and salretu, so no join to drug is needed inside the subqueries. The filters and
            // formulas match the Company block.
            _Sql.Append(@" select a.md_code as code , a.prodname as particular, ");
            _Sql.Append(@" isnull( (select sum((b.qty+b.free)*b.rate) from salrec b  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.md_code=b.md_code and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and b.salestype<>'SC' ");
            _Sql.Append(@" group by b.md_code),0) as sales, ");
            _Sql.Append(@" ");
            _Sql.Append(@" isnull( (select sum((b.qty+b.free)*b.rate) from salretu b ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.md_code=b.md_code and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='WR' or b.salestype='UR') ");
            _Sql.Append(@" group by b.md_code),0) as Salretu, ");
            _Sql.Append(@" ");
            _Sql.Append(@" isnull( (select sum( (b.qty*b.rate)-(b.qty*b.rate*b.cc/(100+b.CC) ) ) from salretu b ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.md_code=b.md_code and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='ZD' or b.salestype='XD') ");
            _Sql.Append(@" group by b.md_code),0) as SalretuExp, ");
            _Sql.Append(@" ");
            _Sql.Append(@" isnull( (select sum((b.qty+b.free)*b.rate) from salrec b ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.md_code=b.md_code and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and b.salestype<>'SC' ");
            _Sql.Append(@" group by b.md_code),0) ");
            _Sql.Append(@" - ");
            _Sql.Append(@" isnull( (select sum((b.qty+b.free)*b.rate) from salretu b  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.md_code=b.md_code and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='WR' or b.salestype='UR') ");
            _Sql.Append(@" group by b.md_code),0)- ");
            _Sql.Append(@" isnull( (select sum( (b.qty*b.rate)-(b.qty*b.rate*b.cc/(100+b.CC) ) ) from salretu b  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.md_code=b.md_code and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='ZD' or b.salestype='XD') ");
            _Sql.Append(@" group by b.md_code),0) as Net ");
            _Sql.Append(@" ");
            _Sql.Append(@" ");
            _Sql.Append(@" from drug a ");
            _Sql.Append(@" ");
            // As in the Company block, only drugs with a qualifying sale or return in the period
            // appear, sorted by prodname.
            _Sql.Append(@" where  ( a.md_code in (select b.md_code from salrec b ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.md_code=b.md_code and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and b.salestype<>'SC' ");
            _Sql.Append(@" group by b.md_code ) ");
            _Sql.Append(@" ");
            _Sql.Append(@" or ");
            _Sql.Append(@" ");
            _Sql.Append(@" a.md_code in (select b.md_code from salretu b ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code ");
            _Sql.Append(@" where a.md_code=b.md_code and d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='WR' OR B.SALESTYPE='UR' OR B.SALESTYPE='XD' OR B.SALESTYPE='ZD'  ) ");
            _Sql.Append(@" group by b.md_code)  ");
            _Sql.Append(@" ) ");
            _Sql.Append(@" ");
            _Sql.Append(@" ORDER BY A.prodname ");
            _Sql.Append(@" end ");
            _Sql.Append(@" ");
            _Sql.Append(@" end ");
            try
            {
                // A failed CREATE, for example when DropProc has not run first, is logged with
                // status 0 and not rethrown.
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
                SharedModify.PostModifyLog("sp_StockMISSector", 1, "Success", "api/StockMISSector", 963);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockMISSector", 0, ex.Message, "api/StockMISSector", 963);
            }
        }

        public void StockMISSectorSumSelect()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(@" ");
            // Returns a single row of sector totals, with no per-item breakdown and no Net column.
            // The Company and Product blocks below contain the same query, so either value gives
            // the same figures, and any other @type returns nothing.
            _Sql.Append(@" CREATE proc  sp_StockMISSectorSum  @init datetime , @final datetime ,@sect_code int, @firm int,@type varchar(10) ");
            _Sql.Append(@" as ");
            _Sql.Append(@" begin ");
            _Sql.Append(@" if @type='Company' ");
            _Sql.Append(@" begin ");
            _Sql.Append(@" select  ");
            // Sales here deduct the percentage in disco from qty*rate and add free units at full
            // rate. For qty 10, rate 5, disco 10 and free 2, this is 50 - 5 + 10 = 55. There is no
            // correlation and no GROUP BY, so the subquery sums every matching row.
            _Sql.Append(@" isnull( (select sum(  ( (b.qty*b.rate)-(b.qty*b.rate*b.disco/100) ) + (b.free*b.rate) ) from salrec b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code  ");
            _Sql.Append(@" where d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm  ");
            _Sql.Append(@" and b.salestype<>'SC'  ");
            _Sql.Append(@" ),0) as sales,  ");
            // Returns take their discount from the disc column and cover four types, WR, UR, IR
            // and RC, two more than sp_StockMISSector counts in this column.
            _Sql.Append(@" isnull( (select sum(  ( (b.qty*b.rate)-(b.qty*b.rate*b.disc/100) ) + (b.free*b.rate) ) from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code  ");
            _Sql.Append(@" where d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='WR' or b.salestype='UR' or b.salestype='IR' OR B.SALESTYPE='RC'  )  ");
            _Sql.Append(@" ),0) as Salretu,  ");
            // Returns of types ZD, XD and XC deduct both the disc percentage and the cc/(100+cc)
            // share. For qty 10, rate 5, disc 10 and cc 10, this is 50 - 5 - 4.55 = 40.45,
            // rounded.
            _Sql.Append(@" isnull( (select sum( (b.qty*b.rate)-(b.qty*b.rate*b.disc/100)-(b.qty*b.rate*b.cc/(100+b.CC) ) ) from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code  ");
            _Sql.Append(@" where d.sect_code=@sect_code and b.ddate>=@init  and b.ddate<=@final and b.firm=@firm ");
            _Sql.Append(@" and (b.salestype='ZD' or b.salestype='XD' OR B.SALESTYPE='XC' )  ");
            _Sql.Append(@" ),0) as SalretuExp  ");
            _Sql.Append(@" end ");
            _Sql.Append(@" ");
            _Sql.Append(@" if @type='Product' ");
            _Sql.Append(@" begin ");
            _Sql.Append(@" select  ");
            _Sql.Append(@" isnull( (select sum(  ( (b.qty*b.rate)-(b.qty*b.rate*b.disco/100) ) + (b.free*b.rate) )  from salrec b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code  ");
            _Sql.Append(@" where d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm  ");
            _Sql.Append(@" and b.salestype<>'SC'  ");
            _Sql.Append(@" ),0) as sales,  ");
            _Sql.Append(@" isnull( (select sum(  ( (b.qty*b.rate)-(b.qty*b.rate*b.disc/100) ) + (b.free*b.rate) )  from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code  ");
            _Sql.Append(@" where d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm  ");
            _Sql.Append(@" and (b.salestype='WR' or b.salestype='UR' or b.salestype='IR' OR B.SALESTYPE='RC' )  ");
            _Sql.Append(@" ),0) as Salretu,  ");
            _Sql.Append(@" isnull( (select sum( (b.qty*b.rate)-(b.qty*b.rate*b.disc/100)-(b.qty*b.rate*b.cc/(100+b.CC) ) ) from salretu b  ");
            _Sql.Append(@" left join drug c on b.md_code=c.md_code  ");
            _Sql.Append(@" left join ac_code d on b.pt_code=d.ac_code  ");
            _Sql.Append(@" where d.sect_code=@sect_code and b.ddate>=@init and b.ddate<=@final and b.firm=@firm  ");
            _Sql.Append(@" and (b.salestype='ZD' or b.salestype='XD' or b.salestype='XC' )  ");
            _Sql.Append(@" ),0) as SalretuExp  ");
            _Sql.Append(@" ");
            _Sql.Append(@" end ");
            _Sql.Append(@" ");
            _Sql.Append(@" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
                SharedModify.PostModifyLog("sp_StockMISSectorSum", 1, "Success", "api/StockMISSectorSum", 963);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockMISSectorSum", 0, ex.Message, "api/StockMISSectorSum", 963);
            }
        }
    }
}
