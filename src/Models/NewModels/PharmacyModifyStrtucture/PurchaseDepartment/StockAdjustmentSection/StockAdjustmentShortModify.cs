/*
 * Installs two procedures for short stock adjustments. sp_StockAdjustmentShortInsert posts the
 * lines staged in tempsalrec for one user session as an adjustment and reduces stock.
 * sp_StockAdjustmentShortReport lists an adjustment for printing. DropProc removes both and must
 * run before the two create methods, since CREATE PROC fails while a procedure of that name
 * exists. All SQL goes through DapperHelper.ExecuteSqlStatement, and each create method records
 * its outcome with SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.StockAdjustmentSection
{
    public class StockAdjustmentShortModify
    {
        /// <summary>
        /// Each drop has its own try block, so a failure on the first still lets the second run;
        /// errors go only to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_StockAdjustmentShortInsert%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_StockAdjustmentShortInsert   ");
            str.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clearing the builder matters because without it the second script would be appended
            // to the first.
            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_StockAdjustmentShortReport%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_StockAdjustmentShortReport   ");
            str.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void StockAdjustmentShortInsert()
        {
            StringBuilder str = new StringBuilder();

            str.Append("    ");
            str.Append(" create proc  sp_StockAdjustmentShortInsert  @ddate datetime ,@amount float,@userid int,@firm int,@fy varchar(4),@inv_no varchar(11),   ");
            str.Append(" @naration varchar(30),@remarks varchar(50),@billtime varchar(15),@pt_code int,@edited int,@stocktransfer bit,@login_id int,@session_id int   ");
            str.Append(" as   ");
            str.Append(" begin   ");
            str.Append("    ");
            str.Append(" begin try               ");
            // The header insert, line inserts, stock update and staging cleanup run in one
            // transaction and commit together at the end.
            str.Append("               begin transaction      ");
            str.Append("    ");
            str.Append("   declare @max_sn int     ");
            // New serials continue from the current maximum in adjrec, starting at 1 on an empty
            // table. The table lock is held until commit, so concurrent inserts wait in turn.
            str.Append("         select @max_sn = isnull(max(sn), 0) from adjrec with (tablockx, holdlock)   ");
            str.Append("   select  row_number() over (order by sn) + @max_sn from tempsalrec   ");
            str.Append("    ");
            // Adjbook receives one header row per call. The session parameters only select staged
            // rows and are not stored in it.
            str.Append(" Insert Into Adjbook (ddate, amount, [user], firm, fy, inv_no, naration, remarks, billtime, pt_code )   ");
            str.Append(" Values (@ddate,@amount,@userid,@firm,@fy,@inv_no,@naration,@remarks,@billtime,@pt_code)   ");
            str.Append("    ");
            str.Append("    ");
            str.Append(" Insert Into  Adjrec ( ddate, sn, md_code, qty, [type], inv_no, exp_date,i_price, c_price,    ");
            str.Append(" s_price, rate, mrp, cc, batch, disco, excise, firm, purdate, mrnno, ac_code, Remarks, store, bonus, onminq, edited, barcode, t_price, tran_id, stocktransfer )    ");
            // row_number runs over only the filtered session rows, in tempsalrec sn order, and is
            // offset by @max_sn. With a maximum of 40 and three staged rows, the new serials are
            // 41, 42 and 43. @edited and @stocktransfer apply to every line.
            str.Append(" select @ddate,row_number() over (order by sn) + @max_sn,md_code,qty,[type],@inv_no,exp_date,i_price, c_price,    ");
            str.Append(" s_price, rate, mrp, cc, batch,disco,excise, firm, purdate,mrnno,   ");
            str.Append(" ac_code, Remarks, store, bonus, onminq, @edited, barcode, t_price, tran_id, @stocktransfer from tempsalrec    ");
            str.Append(" where userid=@userid and login_id=@login_id and session_id=@session_id        ");
            str.Append("    ");
            str.Append("    ");
            str.Append("    ");
            // Both qty and nCOMMITTED drop by the staged quantity. This match is by user, login and
            // session, the same rows that are inserted and cleared.
            str.Append(" update stbal set stbal.qty=stbal.qty - tempsalrec.qty, stbal.nCOMMITTED=stbal.nCOMMITTED - tempsalrec.qty from tempsalrec   ");
            str.Append(" where tempsalrec.id=stbal.sn and tempsalrec.userid=@userid and tempsalrec.login_id=@login_id and tempsalrec.session_id=@session_id      ");
            str.Append("    ");
            str.Append("    ");
            str.Append(" exec sp_tempsalrecDeleteByUserid 0,@userid ,@login_id ,@session_id       ");
            str.Append("  commit transaction               ");
            str.Append("               end try               ");
            // The catch block re-raises the original message at severity 16 and then rolls back.
            str.Append("               begin catch               ");
            str.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)               ");
            str.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()               ");
            str.Append("               raiserror(@err_msg,16,1)               ");
            str.Append("               rollback transaction               ");
            str.Append("               end catch         ");
            str.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_StockAdjustmentShortInsert", 1, "Success", "api/StockAdjustmentShortInsert", 786);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockAdjustmentShortInsert", 0, ex.Message, "api/StockAdjustmentShortInsert", 786);
            }
        }

        /// <summary>
        /// Every join is a left join from adjbook, so a header with no adjrec lines still returns
        /// one row with NULL item columns. An unknown number returns no rows rather than an error.
        /// </summary>
        public void StockAdjustmentShortReport()
        {
            StringBuilder str = new StringBuilder();

            str.Append("    ");
            str.Append(" CREATE proc sp_StockAdjustmentShortReport @inv_no varchar(11)   ");
            str.Append(" as   ");
            str.Append(" begin   ");
            str.Append("    ");
            str.Append(" SELECT f.ddate,f.inv_no,f.md_code,g.prodname,g.unit,f.batch,f.exp_Date,f.qty,f.rate,   ");
            // Line amount is qty times rate, so 4 at 12.5 gives 50. totalamount and its words come
            // from the header and repeat on every line.
            str.Append(" f.qty * f.rate as amount,f.type,f.remarks,a.amount as totalamount, dbo.Currency_ToWords(a.amount ) AS TotalAmountInWords,a.billtime,a.naration,a.remarks as note,c.bs_date,b.username,d.firmname,e.particular   ");
            str.Append(" FROM adjbook a   ");
            str.Append(" LEFT JOIN calendar c ON a.ddate = c.ad_date   ");
            str.Append(" LEFT JOIN userlist b ON a.[user] = b.userid   ");
            str.Append(" LEFT JOIN firms d ON a.firm = d.firm   ");
            str.Append(" LEFT JOIN ac_code e ON a.pt_code = e.ac_code   ");
            str.Append(" LEFT JOIN ADJREC f ON a.inv_no = f.inv_no   ");
            str.Append(" LEFT JOIN drug g ON f.md_code = g.md_code   ");
            str.Append(" where a.inv_no = @inv_no;   ");
            str.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                // Both create methods log under the same trailing number: status 1 on success, or
                // status 0 with the exception message on failure.
                SharedModify.PostModifyLog("sp_StockAdjustmentShortReport", 1, "Success", "api/StockAdjustmentShortReport", 786);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockAdjustmentShortReport", 0, ex.Message, "api/StockAdjustmentShortReport", 786);
            }
        }

    }
}
