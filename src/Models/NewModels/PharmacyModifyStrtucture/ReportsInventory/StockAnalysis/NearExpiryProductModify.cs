/*
 * Installs two SQL Server stored procedures for the near-expiry stock report. DropProc removes
 * both, and NearExpiryProductList and NearExpiryProductSum then create them; each CREATE fails if
 * the drop has not run first. The list procedure runs sp_NearExpiryReportSelect, copies the
 * caller's rows from temp_NearExpiry into temp_NearExpiry_Select with purchase-related fields
 * resolved, and returns them with company names. The sum procedure totals amount from
 * temp_NearExpiry for the same user. Both tables are shared by all users and partitioned by
 * userid.
 */
using belmedor.api.Belmedor.Helpers;

using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

using System;

using System.Text;



namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockAnalysis
{
    public class NearExpiryProductModify
    {

        public void DropProc()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_NearExpiryProductList%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_NearExpiryProductList   ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
            }
            catch (Exception e)
            {
                System.Console.Write("Error info:" + e.Message);
            }

            // Each drop has its own try block, so a failure dropping the list procedure still lets
            // the sum procedure be dropped; Clear reuses the same builder for the second
            // statement.
            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_NearExpiryProductSum%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_NearExpiryProductSum   ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
            }
            catch (Exception e)
            {
                System.Console.Write("Error info:" + e.Message);
            }
        }

        public void NearExpiryProductList()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("    ");
            strSql.Append(" create  proc sp_NearExpiryProductList @nday int, @cboexpiry int, @compcode int, @userid int, @nfirm int, @tag varchar(1)   ");
            strSql.Append(" as   ");
            strSql.Append(" begin   ");
            strSql.Append(" begin try ");
            strSql.Append(" begin transaction ");
            // The selection procedure receives every parameter unchanged, in the same order, and
            // runs inside this transaction.
            strSql.Append(" exec sp_NearExpiryReportSelect @nday, @cboexpiry , @compcode , @userid, @nfirm, @tag   ");
            strSql.Append("    ");
            // Deleting only this user's rows before inserting keeps each user's selection separate
            // in the shared table; without it, repeated runs would duplicate rows.
            strSql.Append("  delete from temp_NearExpiry_Select where userid=@userid   ");
            strSql.Append("  insert into temp_NearExpiry_Select    ");
            strSql.Append("  select    ");
            strSql.Append("  a.sn, a.md_code, a.exp_date , a.nDay,    ");
            strSql.Append("  a.batch, a.qty, a.s_price, a.amount, a.prodname, a.unit,    ");
            // For a mrnno whose third and fourth characters are PZ, particular comes from the
            // account linked through the purchase bill, and mrnno comes from the matching salrec
            // IS row. Other rows keep their own values, and a PZ row with no such match gets NULL
            // here.
            strSql.Append("  case when substring(a.mrnno,3,2)='PZ' then d.particular else  a.particular end as particular,    ");
            strSql.Append("  case when substring(a.MRNNO,3,2)='PZ' then c.MRNNO else  a.MRNNO end as mrnno, a.PURDATE, a.userid, a.c_price    ");
            strSql.Append("  from temp_NearExpiry a    ");
            strSql.Append("  left join purch b on a.MRNNO=b.inv_no and substring(b.INV_NO,3,2)='PZ'    ");
            strSql.Append("  left join    ");
            // Each MAX is taken separately per md_code over IS sales, so the subquery yields one
            // row per product, which joins to the purchase through its BILL_NO.
            strSql.Append("  ( select c.md_code, MAX(c.inv_no) as inv_no, MAX( c.mrnno) as mrnno, max(c.ac_code) as ac_code  from salrec c    ");
            strSql.Append("  WHERE    ");
            strSql.Append("  C.SALESTYPE='IS'     ");
            strSql.Append("  group by c.md_code  ) c    ");
            strSql.Append("  on b.BILL_NO=c.INV_NO and  a.md_code=c.MD_CODE    ");
            strSql.Append("  left join ac_code d on c.ac_code=d.AC_CODE    ");
            strSql.Append("  where a.userid=@userid   ");
            strSql.Append("   SELECT C.COMPNAME,* FROM temp_NearExpiry_Select A LEFT JOIN DRUG B ON  A.MD_CODE=B.MD_CODE LEFT JOIN CMPLIST C ON B.COMPCODE=C.COMPCODE WHERE A.USERID=@userid ORDER BY C.COMPNAME  ");
            strSql.Append(" commit transaction ");
            strSql.Append(" end try ");
            strSql.Append(" begin catch ");
            // Errors are re-raised with severity 16 so that the caller's exception path sees the
            // original message.
            strSql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strSql.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            strSql.Append(" raiserror(@err_msg,16,1) ");
            strSql.Append(" rollback transaction ");
            strSql.Append(" end catch ");
            strSql.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
                SharedModify.PostModifyLog("sp_NearExpiryProductList", 1, "Success", "api/NearExpiryProductList", 954);
            }
            catch (Exception e)
            {
                System.Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_NearExpiryProductList", 0, e.Message, "api/NearExpiryProductList", 954);
            }
        }

        public void NearExpiryProductSum()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("    ");
            strSql.Append(" create  proc sp_NearExpiryProductSum @userid int   ");
            strSql.Append(" as   ");
            strSql.Append(" begin   ");
            // Sums temp_NearExpiry, not the _Select copy, for the given user; when that user has
            // no rows the result is NULL rather than 0.
            strSql.Append(" select sum(amount) as amount from temp_NearExpiry where userid=@userid   ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
                SharedModify.PostModifyLog("sp_NearExpiryProductSum", 1, "Success", "api/NearExpiryProductSum", 954);
            }
            catch (Exception e)
            {
                System.Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_NearExpiryProductSum", 0, e.Message, "api/NearExpiryProductSum", 954);
            }
        }
    }
}
