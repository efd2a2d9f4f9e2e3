/*
 * Installs three SQL Server stored procedures for purchase returns: one posts a return from a
 * user's staged tempSalrec rows, one gives an account's ledger balance as of a date, and one
 * produces a return voucher by invoice number. DropProc removes all three and has to run before
 * PurchaseReturnAll, SupplierTotal and PurchaseReturnReport, because CREATE PROC fails if the name
 * exists. Each SQL text goes alone through DapperHelper.ExecuteSqlStatement. Drop errors are only
 * printed, while create outcomes are also logged through SharedModify.PostModifyLog with status 1
 * or 0.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseSection
{
    public class PurchaseReturnModify
    {
        /// <summary>
        /// Three guarded drops, each in its own try so a failure in one still lets the next run.
        /// The builder is cleared between them so each batch holds one statement.
        /// </summary>
        public void DropProc()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();

            ModifiedTableQuery.Append(" if exists (select name from sys.procedures ");
            ModifiedTableQuery.Append(" where (name like '%sp_PurchaseReturnInsertFromtempSalrec%' ) ");
            ModifiedTableQuery.Append(" ) ");
            ModifiedTableQuery.Append(" begin ");
            ModifiedTableQuery.Append(" drop proc sp_PurchaseReturnInsertFromtempSalrec   ");
            ModifiedTableQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
            }

            ModifiedTableQuery.Clear();
            ModifiedTableQuery.Append(" if exists (select name from sys.procedures ");
            ModifiedTableQuery.Append(" where (name like '%sp_LedgerBalanceByAc_code%' ) ");
            ModifiedTableQuery.Append(" ) ");
            ModifiedTableQuery.Append(" begin ");
            ModifiedTableQuery.Append(" drop proc sp_LedgerBalanceByAc_code   ");
            ModifiedTableQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
            }

            ModifiedTableQuery.Clear();
            ModifiedTableQuery.Append(" if exists (select name from sys.procedures ");
            ModifiedTableQuery.Append(" where (name like '%sp_PurchaseReturnReport%' ) ");
            ModifiedTableQuery.Append(" ) ");
            ModifiedTableQuery.Append(" begin ");
            ModifiedTableQuery.Append(" drop proc sp_PurchaseReturnReport   ");
            ModifiedTableQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
            }

        }
        /// <summary>
        /// Creates sp_PurchaseReturnInsertFromtempSalrec. Its header values arrive as parameters,
        /// while its line rows come from tempSalrec rows keyed by userid, login_id and session_id,
        /// which must be staged before it is called.
        /// </summary>
        public void PurchaseReturnAll()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();
            ModifiedTableQuery.Append("        ");
            ModifiedTableQuery.Append(" CREATE proc  sp_PurchaseReturnInsertFromtempSalrec @ddate datetime,@fy varchar(4),@comp_code int,@inv_no varchar(11),@firm int,@mrn varchar(10),@bill_no varchar(15),@bill_date datetime,   ");
            ModifiedTableQuery.Append(" @pt_code int,@amount float ,@discount float,@vat float, @freight float,@excise float,@cc_charge float,   ");
            ModifiedTableQuery.Append(" @cc_free float,@billtime varchar(15),@remarks varchar(50),   ");
            ModifiedTableQuery.Append(" @posted bit,@bulk_code int,@bulk_issue bit,@bulk_post bit,@scheme numeric(12,2), @rd numeric(12,2),@extra numeric(12,2),   ");
            ModifiedTableQuery.Append(" @adjust numeric(12,2),@vat_inc int,@cc_inc int,@salestype char(2),   ");
            ModifiedTableQuery.Append(" @paid numeric(16,2),@ac_code int,@rebate_naration varchar(50),@new_ bit,@cash char(1),@div_id int,@bulk bit,@userid int,@login_id int,@session_id int   ");
            ModifiedTableQuery.Append("            ");
            ModifiedTableQuery.Append(" as         ");
            ModifiedTableQuery.Append(" begin         ");
            ModifiedTableQuery.Append(" begin try               ");
            // Everything up to the commit runs in one transaction, so the header insert, line
            // inserts, stock change and temp-row call succeed or fail together.
            ModifiedTableQuery.Append("               begin transaction      ");
            ModifiedTableQuery.Append("         declare @max_sn int     ");
            // New pretdet serial numbers continue from the current maximum sn; isnull makes an
            // empty table start from 0.
            ModifiedTableQuery.Append("         select @max_sn = isnull(max(sn), 0) from pretdet   ");
            ModifiedTableQuery.Append("   select  row_number() over (order by sn) + @max_sn from tempsalrec   ");
            // Writes one purretu header row per call. @userid is stored in the [user] column and
            // @new_ in new.
            ModifiedTableQuery.Append(" Insert Into  purretu            ");
            ModifiedTableQuery.Append(" ( ddate, fy, comp_code, inv_no, mrn, bill_no, bill_date,    ");
            ModifiedTableQuery.Append("  pt_code, amount, discount, vat, freight, excise, cc_charge, cc_free, [user], firm,    ");
            ModifiedTableQuery.Append("  billtime, remarks, posted, bulk_code, bulk_issue, bulk_post, scheme, rd, extra, adjust, vat_inc, cc_inc, salestype, paid, ac_code, rebate_naration, new, cash, div_id   )           ");
            ModifiedTableQuery.Append("  values( @ddate,@fy,@comp_code,@inv_no,@mrn,@bill_no,@bill_date,@pt_code,@amount,@discount,@vat,@freight,@excise,@cc_charge,@cc_free,@userid,@firm,@billtime,@remarks,   ");
            ModifiedTableQuery.Append(" @posted,@bulk_code,@bulk_issue,@bulk_post,@scheme,@rd,@extra,@adjust,@vat_inc,@cc_inc,@salestype,@paid,@ac_code,@rebate_naration,@new_,@cash,@div_id   ) ");
            ModifiedTableQuery.Append("  ");
            ModifiedTableQuery.Append("           ");
            ModifiedTableQuery.Append("          ");
            ModifiedTableQuery.Append("              ");
            ModifiedTableQuery.Append(" insert into pretdet         ");
            ModifiedTableQuery.Append(" (ddate,sn,md_code,qty,free,[type],inv_no,exp_date,i_price,c_price,s_price,rate,mrp,cc,batch,disc,excise,firm,pt_code,purdate,mrnno,ac_code,store,bonus,onminq,barcode,   ");
            ModifiedTableQuery.Append(" t_price,tran_id,scheme,vat,[bulk])      ");
            ModifiedTableQuery.Append("    ");
            // Each staged row gets sn = @max_sn plus its position when ordered by tempSalrec sn.
            // With a maximum of 120 and three staged rows, the new lines get 121, 122 and 123.
            // Date, invoice number, pt_code and bulk flag come from parameters, and tempSalrec's
            // disco column fills disc.
            ModifiedTableQuery.Append(" select @ddate, row_number() over (order by sn) + @max_sn,MD_CODE,QTY,FREE,[type],@inv_no,EXP_DATE,I_PRICE,C_PRICE,S_PRICE,rate,mrp,cc,batch,disco,excise,firm,   ");
            ModifiedTableQuery.Append(" @pt_code,purdate,MRNNO,ac_code,store,bonus,onminq,barcode,t_price,tran_id,scheme,VAT,@bulk    ");
            // Only the calling session's rows are copied, so rows staged by other users or
            // sessions in the same table are left alone.
            ModifiedTableQuery.Append(" from tempSalrec where userid=@userid and login_id=@login_id and session_id=@session_id           ");
            ModifiedTableQuery.Append("          ");
            ModifiedTableQuery.Append("          ");
            ModifiedTableQuery.Append("       ");
            // Lowers both qty and nCOMMITTED by the returned quantity, matching tempsalrec.id to
            // stbal.sn. For example, qty 50 and nCOMMITTED 5 with 5 returned become 45 and 0.
            ModifiedTableQuery.Append(" update stbal set stbal.qty=stbal.qty - tempsalrec.qty, stbal.nCOMMITTED=stbal.nCOMMITTED - tempsalrec.qty from tempsalrec   ");
            ModifiedTableQuery.Append(" where tempsalrec.id=stbal.sn and tempsalrec.userid=@userid  and tempsalrec.login_id=@login_id and tempsalrec.session_id=@session_id           ");
            ModifiedTableQuery.Append("          ");
            ModifiedTableQuery.Append("          ");
            ModifiedTableQuery.Append("       ");
            // Comes after the insert and the stock update because both read tempSalrec; being
            // inside the transaction, a failure here undoes them too.
            ModifiedTableQuery.Append(" exec sp_tempsalrecDeleteByUserid 0,@userid ,@login_id ,@session_id           ");
            ModifiedTableQuery.Append("          ");
            ModifiedTableQuery.Append("  commit transaction               ");
            ModifiedTableQuery.Append("               end try               ");
            // The catch raises the original message at severity 16 and then rolls back, so the
            // caller gets an error and nothing from the try block is kept.
            ModifiedTableQuery.Append("               begin catch               ");
            ModifiedTableQuery.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)               ");
            ModifiedTableQuery.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()               ");
            ModifiedTableQuery.Append("               raiserror(@err_msg,16,1)               ");
            ModifiedTableQuery.Append("               rollback transaction               ");
            ModifiedTableQuery.Append("               end catch           ");
            ModifiedTableQuery.Append(" end       ");
            ModifiedTableQuery.Append("    ");


            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PurchaseReturnInsertFromtempSalrec", 1, "Success", "api/PurchaseReturnInsert", 783);

            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
                SharedModify.PostModifyLog("sp_PurchaseReturnInsertFromtempSalrec", 0, exception.Message, "api/PurchaseReturnInsert", 783);

            }
        }
        /// <summary>
        /// Creates sp_LedgerBalanceByAc_code, which returns one Balance row for an account and firm
        /// as of a date.
        /// </summary>
        public void SupplierTotal()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();

            ModifiedTableQuery.Append(" create procedure sp_LedgerBalanceByAc_code   ");
            ModifiedTableQuery.Append(" @ac_code int,   ");
            ModifiedTableQuery.Append(" @ddate datetime,   ");
            ModifiedTableQuery.Append(" @firm int   ");
            ModifiedTableQuery.Append(" as   ");
            ModifiedTableQuery.Append(" begin    ");
            ModifiedTableQuery.Append("    ");
            // Balance sums debit minus credit over all ledger rows dated on or before @ddate. For
            // example, rows of 500/200 and 0/100 give 200. With no matching rows it returns NULL
            // rather than 0.
            ModifiedTableQuery.Append(" select sum(debit-credit)as Balance from    ");
            ModifiedTableQuery.Append("  Ledger    ");
            // nolock reads without taking shared locks, so the query does not wait on open
            // transactions and can include rows they have not committed.
            ModifiedTableQuery.Append("  with (nolock)    ");
            ModifiedTableQuery.Append("  where ac_code=@ac_code and ddate<=@ddate   ");
            ModifiedTableQuery.Append("  and firm=@firm   ");
            ModifiedTableQuery.Append("    ");
            ModifiedTableQuery.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
                SharedModify.PostModifyLog("sp_LedgerBalanceByAc_code", 1, "Success", "api/SelectLedgerBalanceByAccode", 783);

            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
                SharedModify.PostModifyLog("sp_LedgerBalanceByAc_code", 0, exception.Message, "api/SelectLedgerBalanceByAccode", 783);

            }
        }
        /// <summary>
        /// Creates sp_PurchaseReturnReport, which returns one row per return line of an invoice,
        /// repeating the header, party, firm and user fields on each row.
        /// </summary>
        public void PurchaseReturnReport()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();
            ModifiedTableQuery.Append("    ");


            ModifiedTableQuery.Append(" create proc sp_PurchaseReturnReport @inv_no varchar(11)   ");
            ModifiedTableQuery.Append(" as   ");
            ModifiedTableQuery.Append(" begin   ");
            // Paymode is Cash for 'Y', Credit for 'N', and NULL for any other value.
            ModifiedTableQuery.Append("  select case when a.cash='Y' then 'Cash' when a.cash='N' then 'Credit' end as Paymode,   ");
            ModifiedTableQuery.Append("  a.ddate,a.inv_no,   ");
            // Total is amount plus excise only; discount, charges, VAT, freight and adjust are
            // returned as separate columns.
            ModifiedTableQuery.Append("  a.amount+a.excise as Total, a.discount,a.cc_charge,a.cc_free,a.vat,a.freight,a.adjust,   ");
            // Net adds cc_charge, cc_free, VAT and freight, then subtracts discount, adjust,
            // scheme, rd and extra. isnull turns NULL freight, adjust, scheme, rd or extra into 0,
            // but a NULL in the other columns makes net NULL. For example, amount 1000, vat 130,
            // discount 50, adjust 10 and the rest 0 or NULL give 1070.
            ModifiedTableQuery.Append("  (a.amount+a.cc_charge+a.cc_free+a.vat-a.discount+isnull(a.freight,0)-isnull(a.adjust,0)-isnull(a.scheme,0)-isnull(a.rd,0)-isnull(extra,0))    ");
            ModifiedTableQuery.Append("  as net ,    ");
            // The same net expression is passed to dbo.Currency_ToWords to fill the
            // amount-in-words column.
            ModifiedTableQuery.Append("  dbo.Currency_ToWords( a.amount+a.cc_charge+a.cc_free+a.vat-a.discount+isnull(a.freight,0)-isnull(a.adjust,0)-isnull(a.scheme,0)-isnull(a.rd,0)-isnull(extra,0)) AS    ");
            ModifiedTableQuery.Append("  TotalAmountInWords,b.particular,e.particular as subdept, b.reg_no,a.bill_no,a.bill_date, b.address, b.telephone,    ");
            ModifiedTableQuery.Append("  i.prodname, i.unit, h.exp_date, h.batch,  h.qty,  h.free, h.rate, h.mrp ,   ");
            ModifiedTableQuery.Append("  a.remarks,   ");
            // The two calendar joins give bs_date for the return date and, as bs_billdate, for the
            // supplier bill date.
            ModifiedTableQuery.Append("  c.bs_date,    ");
            ModifiedTableQuery.Append("  d.bs_date as bs_billdate,    ");
            ModifiedTableQuery.Append("  f.username ,g.firmname,g.regno as pan   ");
            ModifiedTableQuery.Append("  from purretu a          ");
            ModifiedTableQuery.Append(" left join ac_code b   on a.pt_code=b.ac_code   ");
            ModifiedTableQuery.Append(" left join calendar c  on a.ddate=c.ad_date    ");
            ModifiedTableQuery.Append(" left join calendar d   on a.bill_date=d.ad_date   ");
            ModifiedTableQuery.Append(" left join sb_code e   on  b.sb_code=e.sb_code   ");
            ModifiedTableQuery.Append(" left join userlist f  on a.[user]=f.userid    ");
            ModifiedTableQuery.Append("  left join firms g on a.firm=g.firm    ");
            // Pretdet supplies the lines by inv_no. An invoice with no lines still returns one
            // row, with NULL line columns.
            ModifiedTableQuery.Append("  left join Pretdet h on a.inv_no=h.inv_no   ");
            ModifiedTableQuery.Append("  left join drug i  on h.md_code=i.md_code    ");
            ModifiedTableQuery.Append("    ");
            ModifiedTableQuery.Append("  where      ");
            ModifiedTableQuery.Append("   a.inv_no=@inv_no   ");
            ModifiedTableQuery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PurchaseReturnReport", 1, "Success", "api/PurchaseReturnReport", 783);

            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
                SharedModify.PostModifyLog("sp_PurchaseReturnReport", 0, exception.Message, "api/PurchaseReturnReport", 783);

            }
        }

    }
}
