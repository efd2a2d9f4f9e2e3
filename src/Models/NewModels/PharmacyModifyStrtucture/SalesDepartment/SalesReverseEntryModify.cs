/*
 * Installs three SQL Server stored procedures for reversing a sales invoice into a credit note, by
 * building each procedure's T-SQL text in a StringBuilder and running it through
 * DapperHelper.ExecuteSqlStatement. DropProc must run before the three create methods, because
 * CREATE PROCEDURE fails when a procedure of that name already exists. At run time
 * sp_SalesReverseEntry opens a voucher through sp_JmasterInsert and then calls
 * sp_CrNoteInsertFromSales, which copies the invoice into credit-note, ledger, return and stock
 * tables and sets the invoice_reverse flag that sp_SalesEntryReverseCheck reads. Each create
 * method reports its outcome through SharedModify.PostModifyLog and to the console, and never
 * rethrows.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment
{
    /// <summary>
    /// Has no fields. Each method builds its own StringBuilder, so the methods share only the
    /// database, and their order matters only through the procedures they drop and create.
    /// </summary>
    public class SalesReverseEntryModify
    {
       
        /// <summary>
        /// Drops each of the three procedures in its own batch. DropProc writes failures only to
        /// the console and does not call PostModifyLog.
        /// </summary>
        public void DropProc()
        { 
            StringBuilder Query = new StringBuilder();
        
                Query.Append(" if exists (select name from sys.procedures ");
                // LIKE with surrounding % matches any procedure whose name contains this text, and
                // '_' is a single-character wildcard in LIKE. The DROP that follows still names
                // the exact procedure. If only a longer-named match exists, the DROP raises an
                // error, and the catch below writes it to the console.
                Query.Append(" where (name like '%sp_SalesEntryReverseCheck%' ) ");
                Query.Append(" ) ");
                Query.Append(" begin ");
                Query.Append(" drop proc sp_SalesEntryReverseCheck   ");
                Query.Append(" end ");
            // Each drop has its own try, so an error dropping one procedure does not stop the
            // later drops from running.
            try
            {
                DapperHelper.ExecuteSqlStatement(Query.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the same builder so it can hold the next batch. Without it, the next
            // statement would be appended to the previous one and run as a single batch.
            Query.Clear();
            Query.Append(" if exists (select name from sys.procedures ");
            Query.Append(" where (name like '%sp_CrNoteInsertFromSales%' ) ");
            Query.Append(" ) ");
            Query.Append(" begin ");
            Query.Append(" drop proc sp_CrNoteInsertFromSales   ");
            Query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Query.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            Query.Clear();
            Query.Append(" if exists (select name from sys.procedures ");
            Query.Append(" where (name like '%sp_SalesReverseEntry%' ) ");
            Query.Append(" ) ");
            Query.Append(" begin ");
            Query.Append(" drop proc sp_SalesReverseEntry   ");
            Query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Query.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_SalesEntryReverseCheck. Given an invoice number, the procedure either raises
        /// an error when the invoice is already reversed or returns one summary row per matching
        /// sales row for the caller to display. The procedure opens no transaction and changes no
        /// data.
        /// </summary>
        public void SalesEntryReverseCheck()
        {
            StringBuilder Query = new StringBuilder();
            Query.Append("    ");
            Query.Append(" create  PROCEDURE sp_SalesEntryReverseCheck @inv_no varchar(11)   ");
            Query.Append(" AS   ");
            Query.Append(" BEGIN   ");
            Query.Append(" declare @isReversed int, @sales_type varchar(2)   ");
            // When SALES_INFO has no row for the invoice, @isReversed is NULL, the IF test below
            // is not true, and the procedure returns the summary. When the subquery returns more
            // than one row, the SET raises an error in SQL Server.
            Query.Append(" set @isReversed = (SELECT invoice_reverse FROM SALES_INFO where inv_no = @inv_no)   ");
            Query.Append(" set @sales_type = (select salestype from sales where INV_NO = @inv_no)   ");
            // invoice_reverse is set to 1 by sp_CrNoteInsertFromSales. This check is therefore
            // what makes a second reversal of the same invoice return 'Already Reversed' instead
            // of summary data.
            Query.Append("     IF(@isReversed = 1)   ");
            Query.Append("     BEGIN   ");
            // Severity 16 sends the message to the client as an error. WITH NOWAIT sends it at
            // once instead of holding it in the output buffer.
            Query.Append("         RAISERROR('Already Reversed', 16, 1) WITH NOWAIT;   ");
            Query.Append("     END   ");
            Query.Append("     ELSE   ");
            Query.Append("     BEGIN   ");
            // The party name is taken from csparty (b) when salestype equals the sales type read
            // above for this invoice, and from ac_code (c) otherwise. Both are left joins on
            // pt_code, so a missing party row gives a NULL particular rather than dropping the
            // invoice row.
            Query.Append("   select case when salestype=@sales_type then b.particular else c.particular end as particular,   ");
            // A correlated subquery finds the fiscalyr row whose prefix equals the invoice's fy.
            // It then maps that year's startdate through calendar, from bs_date to ad_date, and
            // returns that date.
            Query.Append("   (select c.ad_date from fiscalyr  b with (nolock) left join calendar c  with (nolock) on b.startdate=c.bs_date where a.fy=prefix ) as startdate,    ");
            Query.Append("   a.ddate,a.inv_no,a.pt_code,a.amount, a.discount, a.vat, a.freight,    ");
            // Net total of the invoice. Example: amount 1000, freight 50, discount 100, claim, rd,
            // scheme and extra all 0, vat 123.50, cc_charge and cc_free NULL, roundoff 0.50 gives
            // 1000+50-100+123.50+0+0-0.50 = 1073.00. Only cc_charge, cc_free and roundoff are
            // wrapped in isnull, so a NULL in any other term makes net NULL.
            Query.Append("   (amount+freight-discount-claim-rd-scheme-extra+vat+isnull(cc_charge,0)+isnull(cc_free,0)-isnull(roundoff,0) ) as net    ");
            Query.Append("   from sales a with (nolock) left join csparty b on a.pt_code=b.code left join ac_code C on a.pt_code=C.ac_code where inv_no=@inv_no   ");
            Query.Append("     END   ");
            Query.Append(" END ");

            try
            {
                // Running this text creates or fails to create the procedure; it does not execute
                // it. A failure here usually means DropProc did not remove an existing copy.
                DapperHelper.ExecuteSqlStatement(Query.ToString(), null, null);

                // The log call records the procedure name, a 1 or 0 outcome, the message and an
                // api route string, and follows the create call only when that call did not throw.
                SharedModify.PostModifyLog("sp_SalesEntryReverseCheck", 1, "Success", "api/SalesEntryReverseCheck", 750);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesEntryReverseCheck", 0, ex.Message, "api/SalesEntryReverseCheck", 750);
            }
        }

        public void CrNoteInsertFromSales()
        {
            StringBuilder Query = new StringBuilder();
            Query.Append("    ");
            Query.Append("    ");
            Query.Append("  CREATE procedure  sp_CrNoteInsertFromSales @inv_no char(11), @cr_no char(11), @VR_NO CHAR(11),      ");
            Query.Append("  @ddate datetime, @userid int, @billtime varchar(25), @salestype char(2), @VR_TYPE CHAR(2), @naration1 VARCHAR(250), @remarks varchar(100)      ");
            Query.Append("  as      ");
            Query.Append(" begin try ");
            // When sp_SalesReverseEntry calls this procedure, this BEGIN TRANSACTION nests inside
            // the caller's. In SQL Server, the inner COMMIT only lowers @@TRANCOUNT, and the work
            // becomes durable at the outer commit. A ROLLBACK here also undoes the caller's
            // jmaster insert.
            Query.Append(" begin transaction ");
            Query.Append("  declare @sn1 int, @sn2 int, @RBOOK_REC_SN INT, @paid numeric(12,2)      ");
            Query.Append("    ");
            Query.Append("        ");
            Query.Append("        ");
            Query.Append("  insert into crnote       ");
            Query.Append("  ( claim_code,      ");
            Query.Append("  [FY]      ");
            Query.Append("        ,[FIRM]      ");
            Query.Append("        ,[SERIES]      ");
            Query.Append("        ,[SALESTYPE]      ");
            Query.Append("        ,[VAT_TYPE]      ");
            Query.Append("        ,cr_no       ");
            Query.Append("        ,[DDATE]      ");
            Query.Append("        ,[BILLTIME]      ");
            Query.Append("        ,[PT_CODE]      ");
            Query.Append("        ,[SM_CODE]      ");
            Query.Append("        ,[DM_CODE]      ");
            Query.Append("        ,[DEPARTMENT]      ");
            Query.Append("        ,[DP_ID]      ");
            Query.Append("    ");
            Query.Append("        ,[NOTE]      ");
            Query.Append("        ,[USER]      ");
            Query.Append("        ,[POSTED]      ");
            Query.Append("        ,[COMP_CODE]      ");
            Query.Append("        ,[REP_CODE]      ");
            Query.Append("     ");
            Query.Append("        ,[HOSPID]      ");
            Query.Append("        ,[MEMBER]      ");
            Query.Append("        ,[REFID]      ");
            Query.Append("        ,[IPD]      ");
            Query.Append("        ,[IPDNO]      ");
            Query.Append("        ,[OPD]      ");
            Query.Append("          ");
            Query.Append("        ,[AMOUNT]      ");
            Query.Append("        ,[CC_CHARGE]      ");
            Query.Append("        ,[CC_FREE]      ");
            Query.Append("        ,[DISCOUNT]      ");
            Query.Append("        ,[VAT]      ");
            Query.Append("        ,[FRIEGHT]       ");
            Query.Append("        ,[SCHEME]      ");
            Query.Append("        ,[CLAIM]      ");
            Query.Append("        ,[RD]      ");
            Query.Append("        ,[EXTRA]      ");
            Query.Append("        ,[PAID]      ");
            Query.Append("           ");
            Query.Append("        ,[roundoff]      ");
            Query.Append("        ,[naration]      ");
            Query.Append("          ");
            Query.Append("        ,[taxable_amount]      ");
            Query.Append("        ,[bedno]      ");
            Query.Append("         ");
            Query.Append("        ,[cancel_id]      ");
            Query.Append("        ,[cancel_date]      ");
            Query.Append("            ");
            Query.Append("        ,[div_id]      ");
            Query.Append("         ");
            Query.Append("        ,[sync_with_ird]      ");
            Query.Append("        ,[Is_realtime]      ");
            Query.Append("        ,[insurance]      ");
            Query.Append("          ");
            Query.Append("        ,[invoice_reverse], VAT_FREE, ssf, ssf_pc, insurance_amount, scheme_id, product_scheme_id, ref_invoice_number      ");
            Query.Append("        ");
            Query.Append("  )      ");
            Query.Append("        ");
            // Copies each sales row for the invoice into crnote. It replaces SALESTYPE, cr_no,
            // DDATE and USER with the parameters and keeps the other amounts as they are. Columns
            // are matched by position, so the insert list and this select list must stay in the
            // same order; for example, FRIEGHT in the target lines up with FREIGHT here.
            Query.Append("  SELECT claim_code, [FY]      ");
            Query.Append("        ,[FIRM]      ");
            Query.Append("        ,[SERIES]      ");
            Query.Append("        ,@salestype      ");
            Query.Append("        ,[VAT_TYPE]      ");
            Query.Append("        ,@cr_no      ");
            Query.Append("        ,@ddate      ");
            Query.Append("        ,[BILLTIME]      ");
            Query.Append("        ,[PT_CODE]      ");
            Query.Append("        ,[SM_CODE]      ");
            Query.Append("        ,[DM_CODE]      ");
            Query.Append("        ,[DEPARTMENT]      ");
            Query.Append("        ,[DP_ID]      ");
            Query.Append("          ");
            // With SQL Server's default CONCAT_NULL_YIELDS_NULL setting, a NULL NOTE or NULL
            // @remarks makes the whole credit-note NOTE NULL.
            Query.Append("        ,[NOTE]+@remarks as note      ");
            Query.Append("        ,@USERID      ");
            Query.Append("        ,[POSTED]      ");
            Query.Append("        ,[COMP_CODE]      ");
            Query.Append("        ,[REP_CODE]      ");
            Query.Append("       ");
            Query.Append("        ,[HOSPID]      ");
            Query.Append("        ,[MEMBER]      ");
            Query.Append("        ,[REFID]      ");
            Query.Append("        ,[IPD]      ");
            Query.Append("        ,[IPDNO]      ");
            Query.Append("        ,[OPD]      ");
            Query.Append("           ");
            Query.Append("        ,[AMOUNT]      ");
            Query.Append("        ,[CC_CHARGE]      ");
            Query.Append("        ,[CC_FREE]      ");
            Query.Append("        ,[DISCOUNT]      ");
            Query.Append("        ,[VAT]      ");
            Query.Append("        ,FREIGHT      ");
            Query.Append("        ,[SCHEME]      ");
            Query.Append("        ,[CLAIM]      ");
            Query.Append("        ,[RD]      ");
            Query.Append("        ,[EXTRA]      ");
            Query.Append("        ,PAID            ");
            Query.Append("          ");
            Query.Append("        ,[roundoff]      ");
            // @inv_no is char(11), so a shorter invoice number arrives padded with trailing
            // spaces. Equality tests such as INV_NO=@inv_no ignore that padding, but the padding
            // stays in this concatenated naration.
            Query.Append("        ,@inv_no+' '+ [naration]      ");
            Query.Append("         ");
            Query.Append("        ,[taxable_amount]      ");
            Query.Append("        ,[bedno]      ");
            Query.Append("        ");
            Query.Append("        ,[cancel_id]      ");
            Query.Append("        ,[cancel_date]      ");
            Query.Append("         ");
            Query.Append("        ,[div_id]      ");
            Query.Append("       ");
            Query.Append("        ,[sync_with_ird]      ");
            Query.Append("        ,[Is_realtime]      ");
            Query.Append("        ,[insurance]      ");
            Query.Append("           ");
            // The credit note itself is marked as a reversal and keeps the source invoice number
            // in ref_invoice_number, which ties it back to the sales row it copies.
            Query.Append("        ,1 as invoice_reverse, VAT_FREE , ssf, ssf_pc, insurance_amount, scheme_id, product_scheme_id, @inv_no as ref_invoice_number      ");
            Query.Append("    FROM sales where INV_NO=@inv_no      ");
            Query.Append("        ");
            // UPDLOCK with HOLDLOCK keeps the lock on SALRETU until the transaction ends. A
            // concurrent reversal computing the next number waits instead of reading the same
            // maximum. Example: max sn 40 gives @sn1 = 41; an empty table gives isnull(NULL,0)+1 =
            // 1.
            Query.Append("  select @sn1=isnull(max(sn),0)+1 from SALRETU with (updlock, holdlock) ;      ");
            // The same locking rule gives the STBAL offset. For example, max sn 100 gives @sn2 =
            // 101.
            Query.Append("  select @sn2=isnull(max(sn),0)+1 from stbal with (updlock, holdlock) ;      ");
            Query.Append("        ");
            // #temp holds this invoice's salrec lines, so the three inserts below read the same
            // line set. The copied salrec sn column, not the identity column sn1, is what the
            // offsets below add to.
            Query.Append("  select *, IDENTITY(int,1, 1) as sn1 into #temp from salrec where INV_NO=@inv_no;      ");
            Query.Append("        ");
            // The tran_id sn+@sn1 written here is the same value that the STBAL insert writes to
            // tran_id. That shared value links each stock-number row to its stock-balance row
            // under the credit-note number.
            Query.Append("  insert into master_stock_number (inv_no, md_code, tran_id)      ");
            Query.Append("  select @cr_no, md_code, sn+@sn1 from #temp       ");
            Query.Append("        ");
            // Reposts every ledger row of the invoice under the new voucher and credit-note
            // number, keeping each row's SN and AC_CODE.
            Query.Append("  insert into ledger (      ");
            Query.Append("  [SN]      ");
            Query.Append("        ,[FIRM]      ");
            Query.Append("        ,[VR_TYPE]      ");
            Query.Append("        ,[VR_NO]      ");
            Query.Append("        ,[DDATE]      ");
            Query.Append("        ,[DDATE1]      ");
            Query.Append("        ,[AC_CODE]      ");
            Query.Append("        ,[NARATION]      ");
            Query.Append("        ,[INV_NO]      ");
            Query.Append("        ,[DEBIT]      ");
            Query.Append("        ,[CREDIT]      ");
            Query.Append("  )      ");
            Query.Append("  select [SN]      ");
            Query.Append("        ,[FIRM]      ");
            Query.Append("        ,@VR_TYPE      ");
            Query.Append("        ,@VR_NO      ");
            Query.Append("        ,@DDATE      ");
            Query.Append("        ,@DDATE      ");
            Query.Append("        ,[AC_CODE]      ");
            Query.Append("        ,@naration1      ");
            Query.Append("        ,@cr_no      ");
            // CREDIT is selected into DEBIT and DEBIT into CREDIT, so each entry is reversed. For
            // example, a row with debit 1073.00 and credit 0 becomes debit 0 and credit 1073.00.
            Query.Append("        ,[CREDIT]      ");
            Query.Append("        ,[DEBIT]      ");
            Query.Append("         from ledger where inv_no=@inv_no      ");
            Query.Append("        ");
            // Adds one rbook_rec row linking the invoice to the credit note, with the fixed values
            // 'FP', 'SL' and 'CR'. Nothing in this procedure assigns @paid before this insert.
            Query.Append("  insert into rbook_rec (inv_no, paid, paid_type, r_no, salestype,   type)      ");
            Query.Append("  values (@inv_no, @paid, 'FP', @cr_no, 'SL',   'CR'  )      ");
            Query.Append("        ");
            Query.Append("        ");
            Query.Append("  insert into salretu      ");
            Query.Append("  (      ");
            Query.Append("  [SN]      ");
            Query.Append("        ,[FY]      ");
            Query.Append("        ,[FIRM]      ");
            Query.Append("        ,[SALESTYPE]      ");
            Query.Append("        ,[DDATE]      ");
            Query.Append("        ,[INV_NO]      ");
            Query.Append("        ,[PT_CODE]      ");
            Query.Append("        ,[REP_CODE]      ");
            Query.Append("        ,[QTY]      ");
            Query.Append("        ,[FREE]      ");
            Query.Append("        ,[RATE]      ");
            Query.Append("        ,[DISC]      ");
            Query.Append("        ,[SCHEME]      ");
            Query.Append("        ,[MD_CODE]      ");
            Query.Append("        ,[BATCH]      ");
            Query.Append("        ,[EXP_DATE]      ");
            Query.Append("        ,[I_PRICE]      ");
            Query.Append("        ,[C_PRICE]      ");
            Query.Append("        ,[S_PRICE]      ");
            Query.Append("        ,[EXCISE]      ");
            Query.Append("        ,[MRP]      ");
            Query.Append("        ,[VAT]      ");
            Query.Append("        ,[CC]      ");
            Query.Append("        ,[STORE]      ");
            Query.Append("        ,[ONMINQ]      ");
            Query.Append("        ,[BONUS]      ");
            Query.Append("        ,[ref_no]      ");
            Query.Append("        ");
            Query.Append("        ,[barcode]      ");
            Query.Append("        ,[t_price]      ");
            Query.Append("        ,[bulk]      ");
            Query.Append("         ");
            Query.Append("        ,[mrrate]      ");
            Query.Append("        ,[true_rate]      ");
            Query.Append("  )      ");
            Query.Append("        ");
            // Line numbers are shifted by the locked offset. Example: a salrec line with sn 2 and
            // @sn1 = 41 becomes SALRETU sn 43, and its master_stock_number tran_id is also 43.
            Query.Append("  SELECT [SN]+@sn1 as sn      ");
            Query.Append("        ,[FY]      ");
            Query.Append("        ,[FIRM]      ");
            Query.Append("        ,@salestype      ");
            Query.Append("        ,@DDATE      ");
            Query.Append("        ,@cr_no      ");
            Query.Append("        ,[PT_CODE]      ");
            Query.Append("        ,[REP_CODE]      ");
            Query.Append("        ,[QTY]  AS QTY      ");
            Query.Append("        ,[FREE]      ");
            Query.Append("        ,[RATE]      ");
            Query.Append("        ,DISCO AS [DISC]      ");
            Query.Append("        ,[SCHEME]      ");
            Query.Append("        ,[MD_CODE]      ");
            Query.Append("        ,[BATCH]      ");
            Query.Append("        ,[EXP_DATE]      ");
            Query.Append("        ,[I_PRICE]      ");
            Query.Append("        ,[C_PRICE]      ");
            Query.Append("        ,[S_PRICE]      ");
            Query.Append("        ,[EXCISE]      ");
            Query.Append("        ,[MRP]      ");
            Query.Append("        ,[VAT]      ");
            Query.Append("        ,[CC]      ");
            Query.Append("        ,[STORE]      ");
            Query.Append("        ,[ONMINQ]      ");
            Query.Append("        ,[BONUS]      ");
            // ref_no is written as an empty string, and true_rate is filled from rate, so the
            // return line carries the rate as sold.
            Query.Append("        ,'' AS [ref_no]      ");
            Query.Append("        ");
            Query.Append("        ,[barcode]      ");
            Query.Append("        ,[t_price]      ");
            Query.Append("        ,[bulk]      ");
            Query.Append("         ");
            Query.Append("        ,[mrrate]      ");
            Query.Append("        ,rate as [true_rate]      ");
            Query.Append("    FROM #temp      ");
            Query.Append("        ");
            Query.Append("        ");
            Query.Append("  insert into STBAL      ");
            Query.Append("  (      ");
            Query.Append("  [SN]      ");
            Query.Append("        ,[FIRM]      ");
            Query.Append("        ,[QTY]      ");
            Query.Append("        ,[NCOMMITTED]      ");
            Query.Append("        ,[LOCKED]      ");
            Query.Append("        ,[REMARKS]      ");
            Query.Append("        ,[MD_CODE]      ");
            Query.Append("        ,[BATCH]      ");
            Query.Append("        ,[EXP_DATE]      ");
            Query.Append("        ,[I_PRICE]      ");
            Query.Append("        ,[C_PRICE]      ");
            Query.Append("        ,[S_PRICE]      ");
            Query.Append("        ,[EXCISE]      ");
            Query.Append("        ,[MRP]      ");
            Query.Append("        ,[STORE]      ");
            Query.Append("        ,[ONMINQ]      ");
            Query.Append("        ,[BONUS]      ");
            Query.Append("        ,[PURDATE]      ");
            Query.Append("        ,[MRNNO]      ");
            Query.Append("        ,[AC_CODE]      ");
            Query.Append("        ,[barcode]      ");
            Query.Append("        ,[t_price]      ");
            Query.Append("        ,[tran_id]      ");
            Query.Append("  )      ");
            // Example: with @sn2 = 101, a line with sn 2 becomes STBAL sn 103. A line with QTY 10
            // and FREE 2 adds a balance row with QTY 12. MRNNO holds the credit-note number.
            Query.Append("  SELECT @sn2+sn as  sn      ");
            Query.Append("        ,[FIRM]      ");
            Query.Append("        ,[QTY]+FREE      ");
            Query.Append("        ,0 as [NCOMMITTED]      ");
            Query.Append("        ,0 as [LOCKED]      ");
            Query.Append("        ,'' as [REMARKS]      ");
            Query.Append("        ,[MD_CODE]      ");
            Query.Append("        ,[BATCH]      ");
            Query.Append("        ,[EXP_DATE]      ");
            Query.Append("        ,[I_PRICE]      ");
            Query.Append("        ,[C_PRICE]      ");
            Query.Append("        ,[S_PRICE]      ");
            Query.Append("        ,[EXCISE]      ");
            Query.Append("        ,[MRP]      ");
            Query.Append("        ,[STORE]      ");
            Query.Append("        ,[ONMINQ]      ");
            Query.Append("        ,[BONUS]      ");
            Query.Append("        ,[PURDATE]      ");
            Query.Append("        ,@cr_no as [MRNNO]      ");
            Query.Append("        ,[AC_CODE]      ");
            Query.Append("        ,[barcode]      ");
            Query.Append("        ,[t_price]      ");
            Query.Append("        ,sn+@sn1 as tran_id      ");
            Query.Append("    FROM #temp      ");
            // This is the flag that sp_SalesEntryReverseCheck tests. It is set last, inside the
            // transaction, so a rollback also leaves the invoice unmarked.
            Query.Append("  update sales_info set invoice_reverse=1 where inv_no=@inv_no  ");
            Query.Append(" commit transaction ");
            Query.Append(" end try ");
            // On any error in the try block, the handler rethrows the original message at severity
            // 16 and then rolls back. Severity 16 inside CATCH does not end the batch, so the
            // ROLLBACK still runs.
            Query.Append(" begin catch ");
            Query.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Query.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            Query.Append(" raiserror(@err_msg,16,1) ");
            Query.Append(" rollback transaction ");
            Query.Append(" end catch ");
            try
            {
                // Only the CREATE runs here. The transaction and catch logic take effect later,
                // each time the procedure is executed. Unlike the other two log calls, this one
                // passes a single space as the route.
                DapperHelper.ExecuteSqlStatement(Query.ToString(), null, null);
                SharedModify.PostModifyLog("sp_CrNoteInsertFromSales", 1, "Success", " ", 750);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CrNoteInsertFromSales", 0, ex.Message, " ", 750);
            }
        }

       

        /// <summary>
        /// Creates sp_SalesReverseEntry, the procedure that drives a reversal. It derives the
        /// voucher type from the invoice's sales type, creates a journal master through
        /// sp_JmasterInsert, finds that voucher's number, and passes everything to
        /// sp_CrNoteInsertFromSales inside one outer transaction.
        /// </summary>
        public void SalesReverseEntry()
        {
            StringBuilder Query = new StringBuilder();
            Query.Append(" CREATE  proc sp_SalesReverseEntry(   ");
            Query.Append(" @ddate datetime,   ");
            Query.Append(" @firm int,   ");
            Query.Append(" @fy varchar(1),   ");
            Query.Append(" @firmType varchar(1),   ");
            Query.Append(" @naration varchar(50),   ");
            Query.Append(" @userid int,    ");
            Query.Append(" @posted bit,   ");
            Query.Append(" @inv_no varchar(11),   ");
            Query.Append(" @cr_no varchar(11),   ");
            Query.Append(" @billtime varchar(11),   ");
            Query.Append(" @naration1 varchar(50),   ");
            Query.Append(" @remarks varchar(50)   ");
            Query.Append(" )   ");
            Query.Append(" as   ");
            Query.Append(" begin   ");
            Query.Append(" begin try ");
            Query.Append(" begin transaction ");
            Query.Append(" declare @sales_type varchar(2), @vr_type varchar(2), @vr_no varchar(11)   ");
            Query.Append("    ");
            // An invoice with no sales row leaves @sales_type NULL. The CASE below then gives a
            // NULL @vr_type, and that NULL is passed on to sp_JmasterInsert and
            // sp_CrNoteInsertFromSales.
            Query.Append(" set @sales_type = (select salestype from sales where inv_no = @inv_no)   ");
            Query.Append("    ");
            // Maps sales type to voucher type: 'SC' becomes 'AV', 'IS' becomes 'AH', and 'SR'
            // becomes 'AU'. Any other value matches no WHEN branch, so the CASE yields NULL.
            Query.Append(" set @vr_type = (   ");
            Query.Append("  case when @sales_type = 'SC' then 'AV'   ");
            Query.Append("   when @sales_type = 'IS' then 'AH'   ");
            Query.Append("    when @sales_type = 'SR' then 'AU' end   ");
            Query.Append(" )   ");
            Query.Append("    ");
            // Runs in the same transaction as the rest, so if the credit-note step fails, the
            // journal master row is rolled back with it.
            Query.Append(" exec sp_JmasterInsert @ddate, @firm, @fy, @firmType, @vr_type, @naration, @userid, @posted     ");
            Query.Append("    ");
            // The voucher is looked up by date and type right after sp_JmasterInsert, taking the
            // highest number for that pair. If none matches, @vr_no is null and the ledger
            // rows get a null VR_NO.
            Query.Append(" set @vr_no = (select top 1 vr_no from jmaster where ddate = @ddate and vr_type = @vr_type order by vr_no desc)   ");
            Query.Append("    ");
            // Arguments are passed by position, so their order must match the callee's parameter
            // list. The invoice's own sales type goes in as @salestype, so crnote and SALRETU keep
            // the original type. varchar values passed to char(11) parameters are padded with
            // spaces.
            Query.Append(" exec  sp_CrNoteInsertFromSales @inv_no, @cr_no, @VR_NO, @ddate, @userid, @billtime, @sales_type, @VR_TYPE, @naration1, @remarks   ");
            Query.Append("    ");
            Query.Append(" commit transaction ");
            Query.Append(" end try ");
            // Errors from either called procedure land here. The message is raised again at
            // severity 16 so it reaches the client, and the outer transaction is rolled back.
            Query.Append(" begin catch ");
            Query.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Query.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            Query.Append(" raiserror(@err_msg,16,1) ");
            Query.Append(" rollback transaction ");
            Query.Append(" end catch ");
            Query.Append(" end   ");


            try
            {
                // If this CREATE fails, for example because DropProc was not run first, the
                // failure is logged with 0 and the message and is not rethrown, so the caller gets
                // no exception.
                DapperHelper.ExecuteSqlStatement(Query.ToString(), null, null);
                SharedModify.PostModifyLog("sp_SalesReverseEntry", 1, "Success", "api/SalesReverseEntry", 750);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesReverseEntry", 0, ex.Message, "api/SalesReverseEntry", 750);
            }

        }
    }
}
