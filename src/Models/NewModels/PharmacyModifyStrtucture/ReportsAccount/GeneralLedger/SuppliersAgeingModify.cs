/*
 * Installs a supplier ageing report on SQL Server as two stored procedures, each sent through
 * DapperHelper.ExecuteSqlStatement after DropProc has removed any earlier copies.
 * sp_SupplierAgeings sets one account's total payments against its credits in date order. It
 * writes the credits still unpaid, with their age in days, into tmpAgeSup for one userid.
 * sp_SupplierAgeingsSummary reads those rows back for that userid.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;


namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsAccount.GeneralLedger
{
    public class SuppliersAgeingModify
    {
        public void DropProc()
        {
            var sql = new StringBuilder();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_SupplierAgeings%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_SupplierAgeings   ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_SupplierAgeingsSummary%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_SupplierAgeingsSummary   ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }


        /// <summary>
        /// Creates sp_SupplierAgeings and logs the outcome with SharedModify.PostModifyLog: status
        /// 1 with "Success", or 0 with the exception message.
        /// </summary>
        public void SupplierAgeingsInsert()
        {
            var sql = new StringBuilder();

            sql.Append("   create procedure sp_SupplierAgeings @ac_code int, @userid int, @firm int    ");
            sql.Append("   as    ");

            sql.Append(" begin try ");
            sql.Append(" begin transaction ");

            sql.Append("   declare @amount numeric(12,2), @amount1 numeric(12,2)    ");
            // @amount is everything paid: the account's ledger debits in @firm plus its positive
            // op_bal rows, with nulls counted as 0.
            sql.Append("   select @amount=sum(debit) from ledger where ac_code=@ac_code and firm=@firm    ");
            sql.Append("   select @amount1=sum(balance) from op_bal  where ac_code=@ac_code and firm=@firm and balance>0    ");
            sql.Append("   set @amount = isnull(@amount,0)+isnull(@amount1,0)    ");

            // Rows are numbered by ddate then inv_no. The payment row has a null ddate, which SQL
            // Server sorts ahead of every dated row in ascending order, so it is subtracted before
            // any dated credit.
            sql.Append("   select  ROW_NUMBER() over (order by a.ddate, a.inv_no) as sn, a.*    ");
            sql.Append("   into #temp    ");
            sql.Append("   from (    ");
            sql.Append("   select 0 as serial, null as ddate , '' as inv_no, '' as  vr_no, 'Payment' as naration, 0 as credit , @amount  as debit    ");
            sql.Append("   union all    ");
            // Negative opening balances are amounts owed, so they are entered as credits and
            // cleared along with the invoices.
            sql.Append("   select 1 as serial, a.ddate, '' as inv_no, '' as vr_no, 'Opening Balance' as naration, abs(balance)  as credit, 0 as debit    ");
            sql.Append("   from op_bal a where balance<0 and ac_code=@ac_code and a.firm=@firm    ");
            sql.Append("   union all    ");
            sql.Append("   select 2 as serial, a.ddate, a.inv_no, a.vr_no, a.naration, a.credit  , 0 as debit    ");
            sql.Append("   From ledger a    ");
            sql.Append("   where a.ac_code=@ac_code  and a.firm=@firm     ");
            sql.Append("   and a.credit>0    ");
            sql.Append("   ) a order by a.serial, sn    ");
            // Earlier results for this userid are removed regardless of account or firm, so each
            // call leaves only the latest account's rows.
            sql.Append("   delete from tmpAgeSup where userid=@userid    ");
            sql.Append("   insert into tmpAgeSup    ");
            sql.Append("   ( ddate, bs_date, inv_no, vr_no, naration, amount, age, balance, userid )    ");
            sql.Append("   select a.ddate, b.bs_date, a.inv_no, a.vr_no, a.naration, a.credit,    ");
            // age is the number of day boundaries from ddate to the server's current date.
            sql.Append("   datediff(day, a.ddate, getdate()) as age,    ");
            sql.Append("   a.balance, @userid as userid From    ");
            sql.Append("   (    ");
            sql.Append("   select a.*,    ");
            // balance is the running total of credit minus debit up to this row's sn. Example:
            // payments of 500 and credits of 300 then 400 give -500, -200 and 200, so only the 400
            // credit passes the filter, with 200 still owed.
            sql.Append("   (select sum(credit-debit) from #temp b where a.sn>=sn ) as balance    ");
            sql.Append("   From #temp a    ");
            sql.Append("   ) a    ");
            // bs_date comes from calendar by matching ddate to ad_date, and is null when no
            // calendar row matches.
            sql.Append("   left join calendar b on a.ddate=b.ad_date    ");
            sql.Append("   where BALANCE>0    ");

            sql.Append(" commit transaction ");
            sql.Append(" end try ");
            sql.Append(" begin catch ");
            sql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sql.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            sql.Append(" raiserror(@err_msg,16,1) ");
            sql.Append(" rollback transaction ");
            sql.Append(" end catch ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_SupplierAgeings", 1, "Success", "api/SupplierAgeingsInsert", 991);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_SupplierAgeings", 0, e.Message, "api/SupplierAgeingsInsert", 991);
            }

        }


        public void SupplierAgeingsSummary()
        {
            var sql = new StringBuilder();

            // Creates the read procedure, which returns a userid's tmpAgeSup rows ordered by
            // ddate, inv_no and vr_no.
            sql.Append("  create proc sp_SupplierAgeingsSummary @userid int   ");
            sql.Append("  as   ");
            sql.Append("  begin   ");
            sql.Append("  select * from tmpAgeSup where userid=@userid  order by ddate, inv_no, vr_no   ");
            sql.Append("  end   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_SupplierAgeingsSummary", 1, "Success", "api/SupplierAgeingsSummary", 991);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_SupplierAgeingsSummary", 0, e.Message, "api/SupplierAgeingsSummary", 991);
            }
        }
    }
}
