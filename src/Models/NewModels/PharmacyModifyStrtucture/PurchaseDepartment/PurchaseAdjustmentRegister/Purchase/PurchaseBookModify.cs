/*
 * Installs the SQL Server objects behind a per-session purchase book and several purchase-detail
 * reports by sending DDL text through DapperHelper.ExecuteSqlStatement. DropProc removes each
 * stored procedure by name. CreateTable builds the tPurchBook scratch table, and each remaining
 * method issues one CREATE PROCEDURE batch and records the outcome through
 * SharedModify.PostModifyLog. CREATE PROCEDURE fails when the name already exists, so DropProc has
 * to run before the create methods on a database that already holds these procedures. The
 * purchase-book procedures share tPurchBook: the insert procedure fills rows tagged with a user,
 * login and session id, and the select, total and delete procedures read or clear only rows
 * carrying those same three ids. Errors from executing the SQL are caught and written to the
 * console rather than thrown to the caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    /// <summary>
    /// Holds no fields; each method builds its SQL in its own local StringBuilder and shares
    /// nothing with the others except the database objects it names.
    /// </summary>
    public class PurchaseBookModify
    {
        /// <summary>
        /// Runs eight separate existence-checked DROP batches, one for each procedure the create
        /// methods below define. Each sits in its own try, so a failure on one name still lets the
        /// remaining drops run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_PurchaseBookInsert%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_PurchaseBookInsert   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clear reuses the same builder; without it the next batch would carry the previous
            // drop text ahead of its own.
            sql_qry.Clear();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_PurchaseBookSelect%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_PurchaseBookSelect   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql_qry.Clear();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_PurchaseBookTotalSelect%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_PurchaseBookTotalSelect   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql_qry.Clear();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_DeleteByUseridFromtPurchBook%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_DeleteByUseridFromtPurchBook   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql_qry.Clear();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_PurchStockHighLowPrice%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_PurchStockHighLowPrice   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql_qry.Clear();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_PurchaseDetailExportSelect%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_PurchaseDetailExportSelect   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql_qry.Clear();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_purcdetAll%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_purcdetAll   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql_qry.Clear();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_PurchaseReport1%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_PurchaseReport1   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates tPurchBook without checking whether it exists, so on a database that already has
        /// the table the CREATE fails and the error only reaches the console. The columns are in
        /// the same order as the insert list of sp_PurchaseBookInsert, and userid, login_id and
        /// session_id are the key every purchase-book procedure filters on.
        /// </summary>
        public void CreateTable()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append(" create table  tPurchBook ");
            // free_vat is numeric(12,2) while the other money columns are numeric(16,2), so it
            // holds a smaller range of values.
            sql_qry.Append(" (ddate	datetime, inv_no	varchar(11), pt_code	int, bill_no	varchar(30), bill_date	datetime, cash	varchar(1), amount	numeric(16,2),  ");
            sql_qry.Append(" discount	numeric(16,2), freight	numeric(16,2), vat	numeric(16,2), free_vat	numeric(12,2), excise	numeric(16,2), adjust	numeric(16,2), ");
            sql_qry.Append(" cc_charge	numeric(16,2), cc_free	numeric(16,2), age	int, namount	numeric(16,2), NET	numeric(16,2), bsdate	varchar(10), particular	varchar(50),  ");
            sql_qry.Append(" username	varchar(50), mark	varchar(1), compname	varchar(50),userid int ,login_id int ,session_id int) ");
            sql_qry.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Defines sp_PurchaseBookInsert, which rebuilds one session's purchase book from purch in
        /// a single call. It deletes that session's rows, then inserts one row per matching purch
        /// record with derived amounts and looked-up names. Success or failure is logged under the
        /// procedure name.
        /// </summary>
        public void PurchaseBookInsert()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("    ");
            sql_qry.Append(" CREATE proc    sp_PurchaseBookInsert @init datetime,@final datetime,@firm int,@ic bit,@bulk bit,@userid int,@login_id int,@session_id int   ");
            sql_qry.Append(" as   ");
            sql_qry.Append(" begin   ");
            sql_qry.Append("     ");
            sql_qry.Append("    ");
            // Deleting first makes the procedure rerunnable: calling it twice for the same userid,
            // login_id and session_id replaces the rows instead of doubling them, and rows of
            // other sessions are untouched.
            sql_qry.Append(" delete from tPurchBook where  userid=@userid and login_id=@login_id and session_id=@session_id   ");
            sql_qry.Append("    ");
            sql_qry.Append(" insert into tPurchBook(ddate, inv_no, pt_code, bill_no, bill_date, cash, amount, discount, freight, vat, free_vat, excise, adjust,cc_charge, cc_free, age, namount, NET, bsdate,   ");
            sql_qry.Append(" particular, username, mark, compname,userid,login_id,session_id)   ");
            sql_qry.Append(" select a.ddate, a.inv_no, a.pt_code, a.bill_no, a.bill_date, a.cash,    ");
            // When @ic is nonzero, every money column except free_vat is divided by 1.6, otherwise
            // by 1; for example an amount of 160 is stored as 100. The discount column folds
            // scheme, rd and extra into discount, treating each null as 0.
            sql_qry.Append("  a.amount/(case when @ic=0 then 1 else 1.6 end)  as amount, (a.discount+isnull(a.scheme,0)+isnull(a.rd,0)+isnull(extra,0))/(case when @ic=0 then 1 else 1.6 end)  as discount,    ");
            // vat adds vatadjust, with null as 0. free_vat is copied with null turned into 0 and
            // is never divided.
            sql_qry.Append("  a.freight/(case when @ic=0 then 1 else 1.6 end)  as freight, (a.vat+isnull(a.vatadjust,0))/(case when @ic=0 then 1 else 1.6 end)  as vat, isnull(A.FREE_VAT,0) as free_vat ,    ");
            sql_qry.Append("  a.excise/(case when @ic=0 then 1 else 1.6 end)  as excise, a.adjust/(case when @ic=0 then 1 else 1.6 end)  as adjust, a.cc_charge/(case when @ic=0 then 1 else 1.6 end)  as cc_charge,    ");
            sql_qry.Append("  a.cc_Free/(case when @ic=0 then 1 else 1.6 end)  as cc_free,    ");
            // age is the number of whole days from the purchase date to the moment the procedure
            // runs, so it is fixed at insert time. namount is amount plus excise plus adjust.
            sql_qry.Append("  datediff(day, a.DDATE, GETDATE()) as age, (a.amount+a.excise+a.adjust)/(case when @ic=0 then 1 else 1.6 end)  as namount,    ");
            // NET is amount + cc_charge + cc_free + excise - discount + vat + free_vat + vatadjust
            // + adjust - scheme - rd - extra, then divided. For example, amount 1000, discount 50,
            // scheme 10, vat 120 and the rest 0 gives 1060, or 662.5 with @ic set. Only free_vat,
            // vatadjust, scheme, rd and extra are wrapped in isnull, so a null in any other term
            // makes NET null.
            sql_qry.Append("  (a.amount+a.cc_charge+a.cc_free+a.excise-a.DISCOUNT+a.VAT+isnull(A.FREE_VAT,0)+isnull(a.vatadjust,0)+a.adjust-isnull(a.scheme,0)-isnull(a.rd,0)-isnull(extra,0) )/(case when @ic=0 then 1 else 1.6 end)    ");
            sql_qry.Append("  as NET, b.bs_date as bsdate,    ");
            // mark is stored as a single space. The three session ids come from the parameters,
            // which lets the select, total and delete procedures find these rows again.
            sql_qry.Append("  c.particular, d.username, ' ' as mark , e.compname ,@userid,@login_id,@session_id from purch a    ");
            // All lookups are left joins, so a purchase with no calendar, account, user or company
            // match is still inserted, with a null bsdate, particular, username or compname.
            sql_qry.Append("  left join calendar b on a.ddate=b.ad_date left join ac_code c on a.pt_code=c.ac_code left join userlist d  on a.[user]=d.userid    ");
            sql_qry.Append("  LEFT JOIN cmplist e on a.compcode=e.compcode    ");
            sql_qry.Append("   where (   ");
            // @bulk = 0 keeps only the listed salestype codes, and @bulk = 1 keeps only rows
            // flagged bulk_issue = 1, with a null flag counting as 0. A null @bulk matches neither
            // branch and inserts nothing.
            sql_qry.Append("       (@bulk = 0 AND a.salestype IN ('PU', 'NP', 'NE', 'NF'))   ");
            sql_qry.Append("       OR   ");
            sql_qry.Append("       (@bulk = 1 AND ISNULL(bulk_issue, 0) = 1)   ");
            sql_qry.Append("     )  and   ");
            // Both date bounds are inclusive and are compared with their time part, so a purchase
            // stamped later in the day than @final is left out.
            sql_qry.Append("  a.ddate>=@init and a.ddate<=@final    ");
            // @firm = 0 turns this into 1 = 1 and includes every firm. Any other value reduces it
            // to a.firm = @firm; for example, @firm 3 keeps only firm 3.
            sql_qry.Append("  and case when @firm=0 then 1 else a.firm end =case when @firm=0 then 1 else @firm end     ");
            // Rows tagged 'I' are excluded, while rows with any other tag or a null tag are kept.
            sql_qry.Append("   and  (a.tag IS NULL OR a.tag <> 'I')   ");
            sql_qry.Append("  order by a.ddate, a.inv_no    ");
            sql_qry.Append("    ");
            sql_qry.Append("  end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                // The log call records the procedure name, then 1 with "Success" or 0 with the
                // error text, a route string, and the same trailing number used by every log call
                // in this class.
                SharedModify.PostModifyLog("sp_PurchaseBookInsert", 1, "Success", "api/PurchaseBookInsert", 790);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseBookInsert", 0, ex.Message, "api/PurchaseBookInsert", 790);
            }
        }

        public void PurchaseBookSelect()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("    ");
            sql_qry.Append("  CREATE proc  sp_PurchaseBookSelect @userid int,@login_id int,@session_id int, @search varchar(50)   ");
            sql_qry.Append("  as   ");
            sql_qry.Append("  begin   ");
            sql_qry.Append(" select * from  tPurchBook    ");
            // An empty @search becomes '%%' and matches every row with a non-null particular. Rows
            // whose account lookup found nothing have a null particular and never match, whatever
            // @search is.
            sql_qry.Append(" where userid=@userid and login_id=@login_id and session_id=@session_id and particular like '%'+@search+'%'    ");
            sql_qry.Append(" order by ddate, inv_no   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                SharedModify.PostModifyLog("sp_PurchaseBookSelect", 1, "Success", "api/PurchaseBookSelect", 790);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseBookSelect", 0, ex.Message, "api/PurchaseBookSelect", 790);
            }
        }
        
        /// <summary>
        /// Defines sp_PurchaseBookTotalSelect, which returns one summary row for the same session
        /// and search filter as sp_PurchaseBookSelect, so its totals cover exactly the rows that
        /// procedure lists.
        /// </summary>
        public void PurchaseBookTotalSelect()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("    ");
            sql_qry.Append(" CREATE proc sp_PurchaseBookTotalSelect  @userid int,@login_id int,@session_id int, @search varchar(50)   ");
            sql_qry.Append(" as   ");
            sql_qry.Append(" begin   ");
            // The amount total adds excise and adjust, giving the same sum as the stored namount
            // column rather than the plain amount column.
            sql_qry.Append(" select sum(amount+excise+adjust) as amount, sum(cc_charge) as cc_charge, sum(cc_free) as cc_free,     ");
            sql_qry.Append(" sum(discount) as discount, sum(vat) as vat, sum(free_vat) as free_vat,   ");
            // net here is rebuilt from the stored columns and leaves out free_vat, which is summed
            // separately; stored discount and vat already include scheme, rd, extra and vatadjust.
            // When no rows match, each sum is null rather than 0.
            sql_qry.Append(" sum(amount+cc_charge+cc_free+excise-discount+vat+adjust) as net    ");
            sql_qry.Append("  from tPurchBook   ");
            sql_qry.Append("  where userid=@userid and login_id=@login_id and session_id=@session_id and particular like '%'+@search+'%'   ");
            sql_qry.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                SharedModify.PostModifyLog("sp_PurchaseBookTotalSelect", 1, "Success", "api/PurchaseBookTotalSelect", 790);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseBookTotalSelect", 0, ex.Message, "api/PurchaseBookTotalSelect", 790);
            }
        }

        /// <summary>
        /// Defines sp_DeleteByUseridFromtPurchBook, which clears one session's rows from
        /// tPurchBook. sp_PurchaseBookInsert runs the same delete itself, so a rebuild does not
        /// need this call beforehand.
        /// </summary>
        public void DeleteByUseridFromtPurchBook()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("    ");
            sql_qry.Append("    ");
            sql_qry.Append("  create proc sp_DeleteByUseridFromtPurchBook  @userid int,@login_id int,@session_id int   ");
            sql_qry.Append("  as   ");
            sql_qry.Append("  begin   ");
            sql_qry.Append("  delete from tPurchBook where  userid=@userid and login_id=@login_id and session_id=@session_id   ");
            sql_qry.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                SharedModify.PostModifyLog("sp_DeleteByUseridFromtPurchBook", 1, "Success", "api/DeleteByUseridFromtPurchBook", 790);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeleteByUseridFromtPurchBook", 0, ex.Message, "api/DeleteByUseridFromtPurchBook", 790);
            }
        }

        /// <summary>
        /// Defines sp_PurchStockHighLowPrice, which lists purchase lines of one firm and date range
        /// alongside the lowest and highest s_price held in stbal for the same md_code and firm.
        /// </summary>
        public void PurchStockHighLowPrice()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("  create procedure sp_PurchStockHighLowPrice @init datetime,@final datetime, @firm int    ");
            sql_qry.Append("    as    ");
            sql_qry.Append("    select a.ddate, a.inv_no, a.md_code, b.prodname, a.qty, a.free, a.s_price , c.min_s_price, c.max_s_price    ");
            sql_qry.Append("    from purcdet a    ");
            sql_qry.Append("    left join drug b on a.md_code=b.md_code    ");
            // CROSS APPLY over an ungrouped MIN/MAX always yields exactly one row. A drug with no
            // stbal rows therefore gets a null min and max, the price comparison below is unknown,
            // and the line is dropped.
            sql_qry.Append("     cross apply    ");
            sql_qry.Append("         (select  min(s_price) as min_s_price,  MAX(s_price) as max_s_price    ");
            sql_qry.Append("          from stbal c    ");
            sql_qry.Append("          where a.md_code = c.md_code and firm=@firm    ");
            sql_qry.Append("           ) as c    ");
            // @firm is compared directly here, so 0 does not mean all firms as it does in
            // sp_PurchaseBookInsert.
            sql_qry.Append("    where a.firm=@firm and    ");
            sql_qry.Append("    ( a.ddate between @Init and @final ) and    ");
            // A line is kept unless its s_price equals both the minimum and the maximum. For
            // example, with stock prices 10 and 12, a purchase at 10 differs from the max and is
            // listed; with only price 10 in stock, a purchase at 10 is not.
            sql_qry.Append("    ( a.s_price<>c.min_s_price or a.s_price<>c.max_s_price )    ");
            sql_qry.Append("    order by prodname    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                SharedModify.PostModifyLog("sp_PurchStockHighLowPrice", 1, "Success", "api/PurchStockHighLowPrice", 790);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchStockHighLowPrice", 0, ex.Message, "api/PurchStockHighLowPrice", 790);
            }
        }

        /// <summary>
        /// Defines sp_PurchaseDetailExportSelect, which returns one row per purcdet line for a
        /// single firm, with supplier name, address and drug name attached through left joins.
        /// between makes both dates inclusive.
        /// </summary>
        public void PurchaseDetailExportSelect()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("    ");
            sql_qry.Append(" create proc sp_PurchaseDetailExportSelect   @init datetime, @final datetime, @firm int    ");
            sql_qry.Append(" as   ");
            sql_qry.Append(" begin   ");
            sql_qry.Append(" select a.ddate, c.particular as supplier, c.address, a.inv_no, a.md_code, b.prodname, a.batch, a.exp_date, a.i_price, a.qty, a.free  from purcdet a left join   ");
            sql_qry.Append(" drug b on a.md_code=b.md_code  left join ac_code c on a.pt_code=c.ac_code  where a.firm=@firm and a.ddate between @init and @final order by a.ddate, a.inv_no    ");
            sql_qry.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                SharedModify.PostModifyLog("sp_PurchaseDetailExportSelect", 1, "Success", "api/PurchaseDetailExportSelect", 790);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseDetailExportSelect", 0, ex.Message, "api/PurchaseDetailExportSelect", 790);
            }
        }

        /// <summary>
        /// Defines sp_purcdetAll, so the method name and the procedure name differ; the log entry
        /// uses the procedure name together with this method's route string.
        /// </summary>
        public void ProductwisePurchaseExport()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("  create procedure sp_purcdetAll @init datetime, @final datetime, @firm int    ");
            sql_qry.Append("  as    ");
            // amount is qty times i_price only, so free units add nothing; for example, qty 10,
            // free 2 and i_price 5 gives 50.
            sql_qry.Append("  select c.bs_date, a.inv_no, a.md_code, b.prodname, a.batch, a.exp_date, a.qty, a.free, a.i_price, a.QTY*a.i_price as amount     ");
            sql_qry.Append("  From purcdet a    ");
            sql_qry.Append("  left join drug b on a.md_code=b.md_code    ");
            sql_qry.Append("  left join calendar c on a.ddate=c.ad_date    ");
            sql_qry.Append("  where ( a.ddate between @init and @final ) and a.firm= @firm    ");
            // Ordering by product name first groups each drug's purchases together, and within a
            // drug the lines follow date and then invoice.
            sql_qry.Append("  order by b.prodname, a.ddate, a.inv_no    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                SharedModify.PostModifyLog("sp_purcdetAll", 1, "Success", "api/ProductwisePurchaseExport", 790);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_purcdetAll", 0, ex.Message, "api/ProductwisePurchaseExport", 790);
            }
        }

        /// <summary>
        /// Defines sp_PurchaseReport1, which takes no firm parameter and so covers the purcdet
        /// lines of every firm in the date range.
        /// </summary>
        public void PurchaseReport()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("    ");
            sql_qry.Append("    create procedure sp_PurchaseReport1 @init datetime, @final datetime     ");
            sql_qry.Append(" as     ");
            // Free units are counted here: qty is qty + free, and amount is that total times
            // i_price. For example, qty 10, free 2 and i_price 5 gives qty 12 and amount 60.
            sql_qry.Append(" select a.ddate, b.bs_date, a.inv_no, c.particular as supplier, d.prodname, e.bill_no, a.qty+a.free as qty,  (a.qty+a.free)*a.i_price as amount     ");
            sql_qry.Append("      ");
            sql_qry.Append(" from purcdet a      ");
            sql_qry.Append(" left join calendar b on a.ddate=b.ad_date     ");
            sql_qry.Append(" left join ac_code c on a.pt_code=c.ac_code     ");
            sql_qry.Append(" left join drug d on a.md_code=d.md_code     ");
            // The bill number comes from purch joined on inv_no alone. Each detail line therefore
            // appears once per purch row sharing its invoice number, and once with a null bill_no
            // when no purch row does.
            sql_qry.Append(" left join purch e on a.inv_no=e.inv_no     ");
            sql_qry.Append(" where a.ddate between @init and @final     ");
            sql_qry.Append(" order by a.ddate, a.inv_no     ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                SharedModify.PostModifyLog("sp_PurchaseReport1", 1, "Success", "api/PurchaseReport", 790);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseReport1", 0, ex.Message, "api/PurchaseReport", 790);
            }
        }
    }
}
