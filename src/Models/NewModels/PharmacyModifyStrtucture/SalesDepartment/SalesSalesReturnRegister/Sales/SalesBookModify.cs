/*
 * Installs SQL Server objects for sales-book and issue reports by building T-SQL text in a
 * StringBuilder and running it through DapperHelper.ExecuteSqlStatement. It drops thirteen report
 * procedures, creates four scratch tables, adds columns to existing tables, and then recreates the
 * same thirteen procedures. The scratch tables are partitioned by userid, login_id and session_id.
 * sp_SalesBookByDateRange refills them for one such key, and sp_SalesBookSelect,
 * sp_SalesBookSumSelect and sp_MemberCount read them back by the same key, so they must run after
 * it. CREATE PROC fails when the name already exists, so DropProc has to run before the
 * procedure-creating methods. Every method catches its own exception and writes it to the console,
 * so one failed statement never stops the next method.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales
{
    /// <summary>
    /// Holds no state; each public method is one independent DDL step. The caller chooses the
    /// order: drops first, then tables and columns, then procedures.
    /// </summary>
    public class SalesBookModify
    {
        /// <summary>
        /// Removes each report procedure that the methods below create, so that their CREATE
        /// statements can run again. Every drop runs in its own try block, so a failure on one
        /// procedure still lets the remaining drops run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb1 = new StringBuilder();
            // Wrapping the DROP in IF EXISTS on sys.procedures means a database where the
            // procedure was never created gives no error. The LIKE test matches any procedure name
            // that contains the quoted text.
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_SalesBookByDateRange%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_SalesBookByDateRange   ");
            sb1.Append(" end ");

            // Errors are only printed, not rethrown or logged through SharedModify, so the caller
            // gets no signal that a drop failed.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // The same builder is cleared and reused; without Clear the next batch would be
            // appended to the previous one and run the earlier drop a second time.
            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_SalesBookSelect%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_SalesBookSelect   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_SalesBookSumSelect%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_SalesBookSumSelect   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_MemberCount%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_MemberCount   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_GroupWiseReport%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_GroupWiseReport   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_GroupwiseDiscountExport%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_GroupwiseDiscountExport   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_RefererSalesReport%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_RefererSalesReport   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_SalesReportByOrgid%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_SalesReportByOrgid   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_IssueCompareWithLastYear%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_IssueCompareWithLastYear   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_TokenNumberByDate%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_TokenNumberByDate   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_IssueStockReport%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_IssueStockReport   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_IssueStockSummaryReport%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_IssueStockSummaryReport   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Last of the thirteen drops; together they cover every procedure name that a create
            // method in this class produces.
            sb1.Clear();
            sb1.Append(" if exists (select name from sys.procedures ");
            sb1.Append(" where (name like '%sp_SalesSummaryCopay%' ) ");
            sb1.Append(" ) ");
            sb1.Append(" begin ");
            sb1.Append(" drop proc sp_SalesSummaryCopay    ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the per-session table that sp_SalesBookByDateRange fills with one row per
        /// invoice, holding the non-taxable and taxable line totals. There is no existence check,
        /// so a second run raises an "already exists" error, which the catch prints.
        /// </summary>
        public void tsalesbooCreate()
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("  ");
            sb1.Append(" CREATE TABLE [dbo].[tsalesboo]( ");
            sb1.Append(" \t[inv_no] [varchar](11) NULL, ");
            // Precision 38,6 leaves room for sums of quantity times rate minus a percentage
            // discount, which can carry more than two decimals.
            sb1.Append(" \t[Non] [numeric](38, 6) NULL, ");
            sb1.Append(" \t[Taxable] [numeric](38, 6) NULL, ");
            // These three columns together form the session key. Every procedure in this class
            // deletes, filters and joins on them, so one user's run does not touch another's rows.
            sb1.Append(" \t[userid] [int] NULL, ");
            sb1.Append(" \t[login_id] [int] NULL, ");
            sb1.Append(" \t[session_id] [int] NULL ");
            sb1.Append(" ) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the per-session copy of the sales header table. sp_SalesBookByDateRange copies
        /// SALES rows in the date range into it before building tsalesbook, so its columns must
        /// match the SALES columns named in that INSERT.
        /// </summary>
        public void tsalesbCreate()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("  ");
            sb1.Append(" CREATE TABLE [dbo].[tsalesb]( ");
            // These columns mirror SALES one to one. A column added here also needs adding to both
            // the column list and the select list of the tsalesb insert in
            // sp_SalesBookByDateRange.
            sb1.Append(" \t[FIRM] [int] NULL, ");
            sb1.Append(" \t[FY] [varchar](4) NULL, ");
            sb1.Append(" \t[DDATE] [datetime] NULL, ");
            sb1.Append(" \t[INV_NO] [varchar](11) NULL, ");
            sb1.Append(" \t[HOSPID] [int] NULL, ");
            sb1.Append(" \t[PT_CODE] [int] NULL, ");
            sb1.Append(" \t[AMOUNT] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[DISCOUNT] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[CASH_DISC] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[FREE_DISC] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[FREIGHT] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[LESS1] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[LESS2] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[VAT] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[BILLNO] [varchar](9) NULL, ");
            sb1.Append(" \t[TRANSPORT] [varchar](30) NULL, ");
            sb1.Append(" \t[CASE] [int] NULL, ");
            sb1.Append(" \t[NOTE] [varchar](100) NULL, ");
            sb1.Append(" \t[USERID] [int] NULL, ");
            sb1.Append(" \t[DUEDATE] [datetime] NULL, ");
            sb1.Append(" \t[FREIGHTCAP] [varchar](20) NULL, ");
            sb1.Append(" \t[VR_NO] [varchar](9) NULL, ");
            sb1.Append(" \t[SPL_DISC] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[CC_CHARGE] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[CC_FREE] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[ORD_NO] [varchar](15) NULL, ");
            sb1.Append(" \t[ORD_DATE] [datetime] NULL, ");
            sb1.Append(" \t[BOOKED_BY] [varchar](25) NULL, ");
            sb1.Append(" \t[DOC_THRU] [varchar](6) NULL, ");
            sb1.Append(" \t[SHIP_VIA] [varchar](40) NULL, ");
            sb1.Append(" \t[EXCISE] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[CN_NO] [varchar](10) NULL, ");
            sb1.Append(" \t[BASE_DATE] [datetime] NULL, ");
            sb1.Append(" \t[CASE_NO] [int] NULL, ");
            sb1.Append(" \t[COMP_CODE] [int] NULL, ");
            sb1.Append(" \t[REP_CODE] [int] NULL, ");
            sb1.Append(" \t[CN_DATE] [datetime] NULL, ");
            sb1.Append(" \t[FRIGHT_TYPE] [varchar](2) NULL, ");
            sb1.Append(" \t[SALESTYPE] [varchar](2) NULL, ");
            sb1.Append(" \t[BILLTIME] [varchar](50) NULL, ");
            sb1.Append(" \t[DOCTOR] [varchar](15) NULL, ");
            sb1.Append(" \t[TENDER] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[CHANGE] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[SERIES] [varchar](2) NULL, ");
            sb1.Append(" \t[MEMBER] [bit] NULL, ");
            sb1.Append(" \t[REFID] [int] NULL, ");
            sb1.Append(" \t[POSTED] [bit] NULL, ");
            sb1.Append(" \t[hospid1] [int] NULL, ");
            sb1.Append(" \t[ipd] [bit] NULL, ");
            sb1.Append(" \t[ipdno] [int] NULL, ");
            sb1.Append(" \t[department] [bit] NULL, ");
            sb1.Append(" \t[scheme] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[sm_code] [int] NULL, ");
            sb1.Append(" \t[vat_type] [int] NULL, ");
            sb1.Append(" \t[opd] [bit] NULL, ");
            sb1.Append(" \t[bulk_post] [bit] NULL, ");
            sb1.Append(" \t[bulk_issue] [bit] NULL, ");
            sb1.Append(" \t[bulk_code] [int] NULL, ");
            sb1.Append(" \t[challan] [varchar](10) NULL, ");
            sb1.Append(" \t[tran_date] [datetime] NULL, ");
            sb1.Append(" \t[dm_code] [int] NULL, ");
            sb1.Append(" \t[claim] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[rd] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[extra] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[paid] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[dp_id] [int] NULL, ");
            sb1.Append(" \t[paymode] [varchar](12) NULL, ");
            sb1.Append(" \t[ref_code] [varchar](10) NULL, ");
            sb1.Append(" \t[ref_no] [varchar](11) NULL, ");
            sb1.Append(" \t[cash] [numeric](12, 4) NULL, ");
            sb1.Append(" \t[card] [numeric](12, 4) NULL, ");
            sb1.Append(" \t[r_fy] [varchar](1) NULL, ");
            sb1.Append(" \t[r_no] [varchar](11) NULL, ");
            sb1.Append(" \t[del_date] [datetime] NULL, ");
            sb1.Append(" \t[del_userid] [int] NULL, ");
            sb1.Append(" \t[del_time] [varchar](15) NULL, ");
            sb1.Append(" \t[delivery] [bit] NULL, ");
            sb1.Append(" \t[del_discount] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[billingon] [int] NULL, ");
            sb1.Append(" \t[disc_pc] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[reqby] [varchar](30) NULL, ");
            sb1.Append(" \t[appby] [varchar](30) NULL, ");
            sb1.Append(" \t[tel_no] [varchar](30) NULL, ");
            sb1.Append(" \t[roundoff] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[naration] [varchar](100) NULL, ");
            sb1.Append(" \t[prescription_no] [char](11) NULL, ");
            sb1.Append(" \t[taxable_amount] [numeric](16, 4) NULL, ");
            sb1.Append(" \t[bedno] [varchar](20) NULL, ");
            sb1.Append(" \t[print_count] [int] NULL, ");
            sb1.Append(" \t[cancelled] [bit] NULL, ");
            sb1.Append(" \t[cancel_id] [int] NULL, ");
            sb1.Append(" \t[cancel_date] [datetime] NULL, ");
            sb1.Append(" \t[challan_no] [varchar](11) NULL, ");
            sb1.Append(" \t[challan_date] [datetime] NULL, ");
            sb1.Append(" \t[div_id] [int] NULL, ");
            sb1.Append(" \t[ird_datetime] [datetime] NULL, ");
            sb1.Append(" \t[CounterName] [varchar](50) NULL, ");
            sb1.Append(" \t[discount_print] [bit] NULL, ");
            sb1.Append(" \t[sync_with_ird] [bit] NULL, ");
            sb1.Append(" \t[Is_realtime] [bit] NULL, ");
            sb1.Append(" \t[insurance] [bit] NULL, ");
            sb1.Append(" \t[safemohter] [bit] NULL, ");
            sb1.Append(" \t[vat_free] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[bank_code] [int] NULL, ");
            sb1.Append(" \t[card_code] [int] NULL, ");
            sb1.Append(" \t[tokennumber] [int] NULL, ");
            sb1.Append(" \t[claim_code] [varchar](30) NULL, ");
            sb1.Append(" \t[discount_id] [int] NULL, ");
            sb1.Append(" \t[freight_code] [int] NULL, ");
            sb1.Append(" \t[paid_checked] [bit] NULL, ");
            sb1.Append(" \t[paid_id] [int] NULL, ");
            sb1.Append(" \t[paid_date] [datetime] NULL, ");
            sb1.Append(" \t[delivery_id] [int] NULL, ");
            sb1.Append(" \t[delivery_date] [datetime] NULL, ");
            sb1.Append(" \t[reward_point] [int] NULL, ");
            sb1.Append(" \t[prev_reward] [int] NULL, ");
            sb1.Append(" \t[pay_reward] [int] NULL, ");
            sb1.Append(" \t[reward_rate] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[redeem_amount] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[trace_id] [varchar](10) NULL, ");
            sb1.Append(" \t[received_id] [int] NULL, ");
            sb1.Append(" \t[received_date] [datetime] NULL, ");
            sb1.Append(" \t[received] [bit] NULL, ");
            sb1.Append(" \t[website_update] [bit] NULL, ");
            sb1.Append(" \t[ssf] [bit] NULL, ");
            sb1.Append(" \t[fileupload] [bit] NULL, ");
            sb1.Append(" \t[insurance_amount] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[ssf_pc] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[scheme_id] [int] NULL, ");
            sb1.Append(" \t[product_scheme_id] [int] NULL, ");
            sb1.Append(" \t[branchcode] [int] NULL, ");
            sb1.Append(" \t[Pending_id] [int] NULL, ");
            sb1.Append(" \t[Pending_date] [datetime] NULL, ");
            sb1.Append(" \t[Packing_id] [int] NULL, ");
            sb1.Append(" \t[Packing_date] [datetime] NULL, ");
            sb1.Append(" \t[Packed_id] [int] NULL, ");
            sb1.Append(" \t[Packed_date] [datetime] NULL, ");
            sb1.Append(" \t[OutforDelivery_id] [int] NULL, ");
            sb1.Append(" \t[OutforDelivery_date] [datetime] NULL, ");
            sb1.Append(" \t[Delivered_id] [int] NULL, ");
            sb1.Append(" \t[Delivered_date] [datetime] NULL, ");
            sb1.Append(" \t[Payment_status] [int] NULL, ");
            sb1.Append(" \t[Paytype] [int] NULL, ");
            sb1.Append(" \t[Bank] [varchar](50) NULL, ");
            sb1.Append(" \t[ChequeNo] [varchar](50) NULL, ");
            sb1.Append(" \t[Chequedate] [datetime] NULL, ");
            sb1.Append(" \t[status] [varchar](50) NULL, ");
            sb1.Append(" \t[bulk_post_userid] [int] NULL, ");
            sb1.Append(" \t[bulk_post_date] [datetime] NULL, ");
            sb1.Append(" \t[BOOKED] [bit] NULL, ");
            sb1.Append(" \t[login_id] [int] NULL, ");
            sb1.Append(" \t[session_id] [int] NULL, ");
            // user is a reserved word in T-SQL, which is why it is bracketed here and in every
            // query that reads it.
            sb1.Append(" \t[user] [int] NULL ");
            sb1.Append(" ) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the intermediate sales-book table. sp_SalesBookByDateRange fills it from tsalesb
        /// with names resolved and with amount, discount and net already computed, then reads it to
        /// build tsalesbookReport.
        /// </summary>
        public void tsalesbookCreate()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("  ");
            sb1.Append(" CREATE TABLE [dbo].[tsalesbook]( ");
            sb1.Append(" \t[insurance] [bit] NULL, ");
            sb1.Append(" \t[ssf] [bit] NULL, ");
            sb1.Append(" \t[insurance_amount] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[paid_id] [int] NULL, ");
            sb1.Append(" \t[paid_checked] [bit] NULL, ");
            sb1.Append(" \t[tokennumber] [int] NULL, ");
            sb1.Append(" \t[div_id] [int] NULL, ");
            sb1.Append(" \t[hospid] [int] NULL, ");
            sb1.Append(" \t[member] [bit] NULL, ");
            sb1.Append(" \t[print_count] [int] NULL, ");
            sb1.Append(" \t[note] [varchar](200) NULL, ");
            sb1.Append(" \t[cancelled] [bit] NULL, ");
            sb1.Append(" \t[billtime] [varchar](50) NULL, ");
            sb1.Append(" \t[rep_code] [int] NULL, ");
            sb1.Append(" \t[ord_no] [varchar](15) NULL, ");
            sb1.Append(" \t[comp_code] [int] NULL, ");
            sb1.Append(" \t[Ddate] [datetime] NULL, ");
            sb1.Append(" \t[bs_date] [varchar](10) NULL, ");
            sb1.Append(" \t[inv_no] [varchar](11) NULL, ");
            sb1.Append(" \t[pt_code] [int] NULL, ");
            sb1.Append(" \t[particular] [varchar](50) NULL, ");
            sb1.Append(" \t[amount] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[cc_charge] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[cc_Free] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[discount] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[vat] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[vat_free] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[net] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[userid] [int] NULL, ");
            sb1.Append(" \t[username] [varchar](50) NULL, ");
            sb1.Append(" \t[address] [varchar](250) NULL, ");
            sb1.Append(" \t[reg_no] [varchar](30) NULL, ");
            sb1.Append(" \t[ipd] [bit] NULL, ");
            sb1.Append(" \t[Mark] [varchar](1) NULL, ");
            sb1.Append(" \t[PayMode] [varchar](12) NULL, ");
            // numeric(2,2) can hold only values whose magnitude is below 1. The procedure writes
            // 0.00 into Non and Taxable, so a real total would not fit here.
            sb1.Append(" \t[Non] [numeric](2, 2) NULL, ");
            sb1.Append(" \t[Taxable] [numeric](2, 2) NULL, ");
            sb1.Append(" \t[Tender] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[Paid] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[Cash] [numeric](12, 4) NULL, ");
            sb1.Append(" \t[Card] [numeric](12, 4) NULL, ");
            sb1.Append(" \t[delivery] [bit] NULL, ");
            sb1.Append(" \t[login_id] [int] NULL, ");
            sb1.Append(" \t[session_id] [int] NULL, ");
            sb1.Append(" \t[user] [int] NULL ");
            sb1.Append(" ) ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the final report table that the select, sum and member-count procedures read.
        /// Sales rows and credit-note rows both land here, and sn tells them apart.
        /// </summary>
        public void tsalesbookReportCreate()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("  ");
            sb1.Append("  ");
            sb1.Append(" CREATE TABLE [dbo].[tsalesbookReport]( ");
            // sn is written as 1 for sales rows and 3 for credit-note rows. It is the last sort
            // key, so within one date and invoice number a sale sorts before a return.
            sb1.Append(" \t[sn] [int] NULL, ");
            sb1.Append(" \t[insurance_amount] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[insurance] [bit] NULL, ");
            sb1.Append(" \t[ssf] [bit] NULL, ");
            sb1.Append(" \t[paid_checked] [bit] NULL, ");
            sb1.Append(" \t[receivedby] [varchar](50) NULL, ");
            sb1.Append(" \t[tokennumber] [int] NULL, ");
            sb1.Append(" \t[MEMBER] [bit] NULL, ");
            sb1.Append(" \t[rep_code] [int] NULL, ");
            sb1.Append(" \t[comp_code] [int] NULL, ");
            // 151 characters matches compname plus a space plus a division name, which is how
            // sp_SalesBookByDateRange builds this value.
            sb1.Append(" \t[compname] [varchar](151) NULL, ");
            sb1.Append(" \t[ddate] [datetime] NULL, ");
            sb1.Append(" \t[bs_date] [varchar](10) NULL, ");
            sb1.Append(" \t[inv_No] [varchar](11) NULL, ");
            sb1.Append(" \t[pt_code] [int] NULL, ");
            sb1.Append(" \t[particular] [varchar](50) NULL, ");
            sb1.Append(" \t[reg_no] [varchar](30) NULL, ");
            sb1.Append(" \t[amount] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[cc_charge] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[cc_free] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[discount] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[vat] [numeric](16, 2) NULL, ");
            // Wider than the 16,2 of the other amount columns, so the vat_free values copied from
            // tsalesbook fit without overflow.
            sb1.Append(" \t[vat_free] [numeric](20, 6) NULL, ");
            sb1.Append(" \t[net] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[userid] [int] NULL, ");
            sb1.Append(" \t[username] [varchar](50) NULL, ");
            sb1.Append(" \t[address] [varchar](250) NULL, ");
            sb1.Append(" \t[ipd] [bit] NULL, ");
            sb1.Append(" \t[mark] [varchar](1) NULL, ");
            sb1.Append(" \t[paymode] [varchar](12) NULL, ");
            sb1.Append(" \t[non] [numeric](2, 2) NULL, ");
            sb1.Append(" \t[taxable] [numeric](2, 2) NULL, ");
            sb1.Append(" \t[tender] [numeric](16, 2) NULL, ");
            sb1.Append(" \t[paid] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[cash] [numeric](12, 4) NULL, ");
            sb1.Append(" \t[card] [numeric](12, 4) NULL, ");
            sb1.Append(" \t[delivery] [bit] NULL, ");
            sb1.Append(" \t[ord_no] [varchar](15) NULL, ");
            sb1.Append(" \t[billtime] [varchar](50) NULL, ");
            sb1.Append(" \t[note] [varchar](200) NULL, ");
            sb1.Append(" \t[disc_pc] [numeric](12, 2) NULL, ");
            sb1.Append(" \t[appby] [varchar](30) NULL, ");
            sb1.Append(" \t[reqby] [varchar](30) NULL, ");
            sb1.Append(" \t[tel_no] [varchar](30) NULL, ");
            sb1.Append(" \t[login_id] [int] NULL, ");
            sb1.Append(" \t[session_id] [int] NULL, ");
            sb1.Append(" \t[user] [int] NULL ");
            sb1.Append(" ) ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds three columns to the existing sales table. The tsalesb insert in
        /// sp_SalesBookByDateRange reads a.bulk_post_userid, a.bulk_post_date and a.BOOKED from
        /// SALES, so these columns must exist before that procedure runs. On a second run ALTER
        /// fails because the columns exist, and the catch prints the error.
        /// </summary>
        public void AlterSales()
        {
            StringBuilder sb1 = new StringBuilder();


            sb1.Append(" alter table sales ");
            // One ALTER TABLE ADD can take several column definitions separated by commas. The \t
            // escapes are tab characters, which SQL Server treats as whitespace.
            sb1.Append(" add bulk_post_userid int,bulk_post_date\tdatetime,BOOKED\tbit ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds sect_code to replist. No other SQL in this class reads the column. A repeat run
        /// fails on the existing column, and only the console sees that error.
        /// </summary>
        public void ReplistAlter()
        {
            StringBuilder sb1 = new StringBuilder();


            sb1.Append("  alter table replist  ");
            sb1.Append("  add sect_code int ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds a float copay column to tsalesbook. None of the INSERTs in sp_SalesBookByDateRange
        /// name copay, so rows written by that procedure leave it NULL.
        /// </summary>
        public void tsalesbookAlter()
        {
            StringBuilder sb1 = new StringBuilder();


            sb1.Append("  alter table tsalesbook  ");
            sb1.Append("  add copay float ");
            sb1.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Same column for the report table. Because sp_SalesBookSelect returns *, copay appears in
        /// its result set once this ALTER has run.
        /// </summary>
        public void tsalesbookReportAlter()
        {
            StringBuilder sb1 = new StringBuilder();


            sb1.Append("   alter table tsalesbookReport  ");
            sb1.Append("  add copay float ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the procedure that builds the sales book for one session. It clears the
        /// session's scratch rows, optionally loads credit notes, summarises invoice lines, copies
        /// SALES headers, resolves party names into tsalesbook, and finally writes filtered, sorted
        /// rows into tsalesbookReport. Each step reads the table the previous step filled, so the
        /// statement order inside the procedure matters.
        /// </summary>
        public void SalesBookByDateRange()
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("      ");
            // For most filters, 0 means "no filter": @firm, @refid, @insurance, @comp_code,
            // @div_id, @user, @cancelled and @discount. For the bill-time bounds the string '0'
            // means "no filter". @ssf has its own three-way rule, traced below.
            sb1.Append("  CREATE proc  sp_SalesBookByDateRange @firm int,@init datetime,@final datetime,@userid int,@login_id int,@session_id int,@initbilltime varchar(15),    ");
            sb1.Append("  @finalbilltime varchar(15),@returned bit,@cash bit,@discount bit,@cancelled bit,@refid int ,@insurance bit,@ssf int,@comp_code int ,@div_id int,@user int    ");
            sb1.Append("  as    ");
            sb1.Append("  begin    ");
            // The whole rebuild runs in one transaction. A failure half way does not leave the
            // session's scratch tables partly cleared or partly filled.
            sb1.Append("  begin try    ");
            sb1.Append("  begin transaction     ");
            sb1.Append("      ");
            // Deleting this session's rows from all five scratch tables first makes the procedure
            // repeatable. Without it, a second run would add a duplicate copy of every row.
            sb1.Append("  delete from tCrnoteBook where userid=@userid and login_id=@login_id and session_id=@session_id    ");
            sb1.Append("      ");
            sb1.Append("  delete from tsalesboo where userid=@userid and login_id=@login_id and session_id=@session_id    ");
            sb1.Append("      ");
            sb1.Append("  delete from tsalesb where userid=@userid and login_id=@login_id and session_id=@session_id    ");
            sb1.Append("      ");
            sb1.Append("  delete from tsalesbook where userid=@userid and login_id=@login_id and session_id=@session_id    ");
            sb1.Append("      ");
            sb1.Append("  delete from  tsalesbookReport where userid=@userid and login_id=@login_id and session_id=@session_id    ");
            sb1.Append("      ");
            sb1.Append("      ");
            // Credit notes are loaded only when @returned is 1. Otherwise tCrnoteBook stays empty
            // for this session after the delete above.
            sb1.Append("  if @returned=1    ");
            sb1.Append("  begin    ");
            sb1.Append("  insert into tCrnoteBook(div_id, paid_id, paid_checked, rep_code, comp_code, cc_charge, cc_free, ddate, cr_no,     ");
            sb1.Append("  pt_code, amount, discount, VAT, ac_code, salestype, ref_no, userid, naration, billtime, bs_date, Net, particular, CONTRA, USERNAME, ipd, Non, Taxable,login_id,session_id)    ");
            sb1.Append("       ");
            sb1.Append("      ");
            // Amount folds in the card charges and removes roundoff, and discount adds scheme, rd,
            // claim and extra. Net is amount minus discount minus (rd + claim + extra) plus VAT
            // and vat_free plus the card charges, minus scheme and roundoff. Example: amount 100,
            // discount 5, rd 1, scheme 2, VAT 13, roundoff 0.5, other parts 0 gives Net = 100 − 5
            // − 1 + 13 − 2 − 0.5 = 104.5.
            sb1.Append("    select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,     ");
            sb1.Append("   a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,     ");
            sb1.Append("   ' ' as ref_no, @userid,     ");
            sb1.Append("   a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net, b.particular,     ");
            sb1.Append("   D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd      ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable ,@login_id,@session_id    ");
            sb1.Append("      ");
            sb1.Append("    from crnote a     ");
            sb1.Append("    left join CSPARTY b on a.pt_code=b.code     ");
            sb1.Append("   left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON     ");
            // This first branch takes notes that have neither ipd nor opd set. Their name comes
            // from CSPARTY by pt_code. The next two branches take ipd=1 and opd=1 notes with names
            // from member.
            sb1.Append("   A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.ipd=0 and a.opd=0     ");
            // Here firm is compared directly instead of through the "0 means any" CASE used later.
            // With @firm = 0, only credit notes stored with firm 0 are loaded.
            sb1.Append("   and a.firm=@firm    ");
            sb1.Append("   and     ");
            sb1.Append("   a.ddate between @init and @final and     ");
            sb1.Append("   a.salestype in ('VR', 'YD' )     ");
            sb1.Append("   UNION all     ");
            // For ipd notes the party key written to pt_code is ipdno, and the name is the
            // member's pname looked up by hospid.
            sb1.Append("   select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.ipdno as pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,     ");
            sb1.Append("   a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,      ");
            sb1.Append("   ' ' as ref_no, @userid,     ");
            sb1.Append("   a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net, b.pname as particular,     ");
            sb1.Append("   D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd      ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable ,@login_id,@session_id    ");
            sb1.Append("   from crnote a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON     ");
            sb1.Append("   A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.ipd=1     ");
            sb1.Append("   and a.firm=@firm    ");
            sb1.Append("   and     ");
            sb1.Append("   a.ddate between @init and @final and     ");
            sb1.Append("   a.salestype in ('VR', 'YD' )     ");
            sb1.Append("   UNION all     ");
            // For opd notes, hospid is written as pt_code. The three branches are otherwise
            // identical.
            sb1.Append("   select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.hospid as pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,     ");
            sb1.Append("   a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,     ");
            sb1.Append("   ' ' as ref_no,@userid,     ");
            sb1.Append("   a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra  )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net, b.pname as particular,     ");
            sb1.Append("   D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd      ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable ,@login_id,@session_id    ");
            sb1.Append("   from crnote a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON     ");
            sb1.Append("   A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.opd=1     ");
            sb1.Append("   and a.firm=@firm    ");
            sb1.Append("   and     ");
            sb1.Append("   a.ddate between @init and @final and     ");
            sb1.Append("   a.salestype in ('VR', 'YD' )     ");
            sb1.Append("  end    ");
            sb1.Append("      ");
            sb1.Append("      ");
            sb1.Append("      ");
            // Builds one row per invoice from salrec lines in the date range, splitting line value
            // into lines with zero VAT (Non) and lines with VAT (Taxable). The later inserts join
            // to this table only to require that the invoice has lines here for this session.
            sb1.Append("  insert into tsalesboo (inv_no,Non,Taxable,userid,login_id,session_id)     ");
            // Line value is QTY*RATE less DISCO percent of it. Example: QTY 2, RATE 50, DISCO 10
            // gives 100 − 10 = 90, added to Non if vat is 0 and to Taxable otherwise.
            sb1.Append("  select inv_no, SUM( case when vat = 0 then  (QTY*RATE)-(QTY*RATE*DISCO/100)  else 0 end ) as Non ,     ");
            sb1.Append("  SUM( case when vat <> 0 then  (QTY*RATE)-(QTY*RATE*DISCO/100)  else 0 end ) as Taxable ,@userid ,@login_id,@session_id    ");
            sb1.Append("  from salrec a WHERE     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final    ");
            // The CASE compares firm with itself when @firm is 0, which keeps every row whose firm
            // is not NULL. Any other value keeps only that firm.
            sb1.Append("  and  A.FIRM=case when @firm=0 then a.firm else @firm end    ");
            sb1.Append("  group by inv_no     ");
            sb1.Append("      ");
            sb1.Append("      ");
            sb1.Append("      ");
            sb1.Append("      ");
            sb1.Append("      ");
            // Copies every SALES header in the range that passes the firm, referer, insurance and
            // ssf filters into the session table. Every tsalesbook branch below then reads this
            // copy instead of SALES.
            sb1.Append("  insert into tsalesb(FIRM, FY, DDATE, INV_NO, HOSPID, PT_CODE, AMOUNT, DISCOUNT, CASH_DISC, FREE_DISC, FREIGHT, LESS1, LESS2, VAT, BILLNO, TRANSPORT,     ");
            sb1.Append("  [CASE], NOTE, USERID, DUEDATE, FREIGHTCAP, VR_NO, SPL_DISC, CC_CHARGE, CC_FREE, ORD_NO, ORD_DATE, BOOKED_BY, DOC_THRU, SHIP_VIA, EXCISE, CN_NO, BASE_DATE,     ");
            sb1.Append("  CASE_NO, COMP_CODE, REP_CODE, CN_DATE, FRIGHT_TYPE, SALESTYPE, BILLTIME, DOCTOR, TENDER, CHANGE, SERIES, MEMBER, REFID, POSTED, hospid1, ipd, ipdno, department,     ");
            sb1.Append("  scheme, sm_code, vat_type, opd, bulk_post, bulk_issue, bulk_code,[user], challan, tran_date, dm_code, claim, rd, extra, paid, dp_id, paymode, ref_code, ref_no, cash, card,     ");
            sb1.Append("  r_fy, r_no, del_date, del_userid, del_time, delivery, del_discount, billingon, disc_pc, reqby, appby, tel_no, roundoff, naration, prescription_no, taxable_amount,     ");
            sb1.Append("  bedno, print_count, cancelled, cancel_id, cancel_date, challan_no, challan_date, div_id, ird_datetime, CounterName, discount_print, sync_with_ird, Is_realtime,     ");
            sb1.Append("  insurance, safemohter, vat_free, bank_code, card_code, tokennumber, claim_code, discount_id, freight_code, paid_checked, paid_id, paid_date, delivery_id, delivery_date,     ");
            sb1.Append("  reward_point, prev_reward, pay_reward, reward_rate, redeem_amount, trace_id, received_id, received_date, received, website_update, ssf, fileupload, insurance_amount,     ");
            sb1.Append("  ssf_pc, scheme_id, product_scheme_id, branchcode, Pending_id, Pending_date, Packing_id, Packing_date, Packed_id, Packed_date, OutforDelivery_id, OutforDelivery_date,     ");
            sb1.Append("  Delivered_id, Delivered_date, Payment_status, Paytype, Bank, ChequeNo, Chequedate, status, bulk_post_userid, bulk_post_date, BOOKED ,login_id,session_id)    ");
            sb1.Append("      ");
            sb1.Append("  select  a.FIRM, a.FY, a.DDATE, a.INV_NO, a.HOSPID, a.PT_CODE, a.AMOUNT, a.DISCOUNT, a.CASH_DISC, a.FREE_DISC, a.FREIGHT,     ");
            // The USERID column receives the caller's @userid instead of SALES.USERID. That makes
            // it part of the session key; the sale's own user is kept in [user].
            sb1.Append("  a.LESS1, a.LESS2, a.VAT, a.BILLNO, a.TRANSPORT, a.[CASE], a.NOTE, @userid, a.DUEDATE, a.FREIGHTCAP, a.VR_NO, a.SPL_DISC,     ");
            sb1.Append("  a.CC_CHARGE, a.CC_FREE, a.ORD_NO, a.ORD_DATE, a.BOOKED_BY, a.DOC_THRU, a.SHIP_VIA, a.EXCISE, a.CN_NO, a.BASE_DATE, a.CASE_NO, a.COMP_CODE,     ");
            sb1.Append("  a.REP_CODE, a.CN_DATE, a.FRIGHT_TYPE, a.SALESTYPE, a.BILLTIME, a.DOCTOR, a.TENDER, a.CHANGE, a.SERIES, a.MEMBER, a.REFID, a.POSTED, a.hospid1, a.ipd,    ");
            sb1.Append("  a.ipdno, a.department, a.scheme, a.sm_code, a.vat_type, a.opd, a.bulk_post, a.bulk_issue, a.bulk_code,a.[USER], a.challan, a.tran_date, a.dm_code, a.claim, a.rd,    ");
            sb1.Append("  a.extra, a.paid, a.dp_id, a.paymode, a.ref_code, a.ref_no, a.cash, a.card, a.r_fy, a.r_no, a.del_date, a.del_userid, a.del_time, a.delivery, a.del_discount,     ");
            sb1.Append("  a.billingon, a.disc_pc, a.reqby, a.appby, a.tel_no, a.roundoff, a.naration, a.prescription_no, a.taxable_amount, a.bedno, a.print_count, a.cancelled,    ");
            sb1.Append("  a.cancel_id, a.cancel_date, a.challan_no, a.challan_date, a.div_id, a.ird_datetime, a.CounterName, a.discount_print, a.sync_with_ird, a.Is_realtime,     ");
            sb1.Append("  a.insurance, a.safemohter, a.vat_free, a.bank_code, a.card_code, a.tokennumber, a.claim_code, a.discount_id, a.freight_code, a.paid_checked, a.paid_id,     ");
            sb1.Append("  a.paid_date, a.delivery_id, a.delivery_date, a.reward_point, a.prev_reward, a.pay_reward, a.reward_rate, a.redeem_amount, a.trace_id, a.received_id,    ");
            sb1.Append("  a.received_date, a.received, a.website_update, a.ssf, a.fileupload, a.insurance_amount, a.ssf_pc, a.scheme_id, a.product_scheme_id, a.branchcode,     ");
            sb1.Append("  a.Pending_id, a.Pending_date, a.Packing_id, a.Packing_date, a.Packed_id, a.Packed_date, a.OutforDelivery_id, a.OutforDelivery_date, a.Delivered_id,    ");
            sb1.Append("  a.Delivered_date, a.Payment_status, a.Paytype, a.Bank, a.ChequeNo, a.Chequedate, a.status, a.bulk_post_userid, a.bulk_post_date, a.BOOKED,@login_id,@session_id    ");
            sb1.Append("  from   SALES a where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final    ");
            sb1.Append("  AND A.FIRM=case when @firm=0 then a.firm else @firm end    ");
            // The same self-comparison pattern: @refid = 0 keeps all rows with a non-NULL refid.
            // The insurance filter on the next line works the same way.
            sb1.Append("  AND A.refid=case when @refid=0 then a.refid else @refid end    ");
            sb1.Append("  AND A.insurance=case when @insurance=0 then a.insurance else @insurance end    ");
            // Trace of the three @ssf cases: @ssf = 0 compares a.ssf = 0 (non-SSF only); @ssf = 1
            // compares a.ssf = 1 (SSF only); any other value compares 1 = 1 and keeps every row.
            sb1.Append("  and case when @ssf=0 or @ssf=1 then a.ssf else 1 end=case when @ssf=0 then 0 when @ssf=1 then 1 else 1 end     ");
            sb1.Append("      ");
            sb1.Append("      ");
            // Fills tsalesbook from tsalesb through nine branches split by sales type and by the
            // ipd/opd flags. Each branch resolves pt_code and the party name from a different
            // lookup table but computes amount, discount and net the same way.
            sb1.Append("  insert into tsalesbook(insurance, ssf, insurance_amount,[user], paid_id, paid_checked, tokennumber, div_id, hospid, member, print_count, note, cancelled, billtime,     ");
            sb1.Append("  rep_code, ord_no, comp_code, Ddate, bs_date, inv_no, pt_code, particular, amount, cc_charge, cc_Free, discount, vat, vat_free, net, userid, username,     ");
            sb1.Append("  address, reg_no, ipd, Mark, PayMode, Non, Taxable, Tender, Paid, Cash, Card, delivery,login_id,session_id)    ");
            sb1.Append("  select  a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count, a.note+a.naration as note, a.cancelled, a.billtime, a.rep_code, a.ord_no, a.comp_code, a.Ddate,c.bs_date, a.inv_no,     ");
            // A nonzero hospid takes priority over pt_code as the party key; when hospid is 0 or
            // NULL, the CSPARTY code is used.
            sb1.Append("  case when isnull(a.hospid,0)=0 then a.pt_code else isnull(a.hospid,0) end as pt_code ,     ");
            // Both CASE results are forced to the same collation. CASE needs one collation for its
            // result, and the two source tables may differ.
            sb1.Append("  case when isnull(a.hospid,0)=0 then b.particular COLLATE SQL_Latin1_General_CP1_CI_AS else e.pname COLLATE SQL_Latin1_General_CP1_CI_AS end as particular,     ");
            sb1.Append("  a.amount+a.freight-isnull(a.roundoff,0) as amount, a.cc_charge, a.cc_Free,     ");
            sb1.Append("  a.discount+a.claim+a.rd+a.scheme+a.extra as discount,a.vat, isnull(a.vat_Free,0) as vat_free ,    ");
            // Net equals the amount column minus the discount column plus VAT, vat_free and the
            // card charges. Example: amount 200, freight 10, roundoff 0.4 gives amount 209.6;
            // discount 20 plus scheme 5 gives discount 25; with VAT 24, net = 209.6 − 25 + 24 =
            // 208.6.
            sb1.Append("  ( a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) ) as net,     ");
            sb1.Append("  @userid, d.username, b.address, b.reg_no,  a.ipd, ' ' as Mark, a.PayMode,     ");
            // Non and Taxable are written as zero in every branch; the per-invoice sums kept in
            // tsalesboo are not copied across.
            sb1.Append("  0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery ,@login_id,@session_id    ");
            sb1.Append("  from  tsalesb a left join  csparty b on a.pt_code=b.code left join calendar c on a.ddate=c.ad_date  left join userlist d on a.[user]=d.userid left join member e on a.hospid=e.hospid     ");
            // The join to tsalesboo is not used for any output column. It only ties each sale to
            // its summarised lines.
            sb1.Append("  left join tsalesboo  f on a.inv_no=f.inv_no     ");
            sb1.Append("  where      ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            sb1.Append("  A.SALESTYPE='SC' AND      ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end      ");
            sb1.Append("  and a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("  and    ");
            sb1.Append("  a.ipd=0 and a.opd=0     ");
            // LIKE '%%' matches any non-NULL name, so a sale whose party has no CSPARTY row drops
            // out here. The same test appears in the other branches against their own name column.
            sb1.Append("  and ( b.particular like '%%')     ");
            sb1.Append("  and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            // Because f's columns are tested in WHERE, a sale with no matching tsalesboo row for
            // this session is dropped. The LEFT JOIN to f therefore acts like an inner join.
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("  union all     ");
            // SC sales for ipd patients: the party key is ipdno, the name comes from member, and
            // reg_no is blank.
            sb1.Append("  select a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count,     ");
            sb1.Append("  a.note+a.naration as note, a.cancelled, a.billtime, a.rep_code, a.ord_no, a.comp_code, a.Ddate,c.bs_date, a.inv_no, a.ipdno as pt_code, b.pname as particular,     ");
            sb1.Append("  a.amount+a.freight-isnull(a.roundoff,0) as amount, a.cc_charge, a.cc_Free,     ");
            sb1.Append("  a.discount+a.claim+a.rd+a.scheme+a.extra as discount,a.vat, isnull(a.vat_Free,0) as vat_free,     ");
            sb1.Append("  (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_Free,0)-isnull(a.roundoff,0) ) as net,    ");
            sb1.Append("  @userid, d.username, b.address, '' as reg_no, a.ipd, ' ' as Mark, a.PayMode  ,     ");
            sb1.Append("  0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery ,@login_id,@session_id    ");
            sb1.Append("  from tsalesb a left join  member b on a.hospid=b.hospid left join calendar c on a.ddate=c.ad_date  left join userlist d on a.[user]=d.userid     ");
            sb1.Append("  left join tsalesboo f on a.inv_no=f.inv_no     ");
            sb1.Append("  where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            sb1.Append("  A.SALESTYPE='SC' AND      ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end       ");
            sb1.Append("  and a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("  and    ");
            sb1.Append("  a.ipd=1     ");
            sb1.Append("  and ( b.pname like '%%')    ");
            sb1.Append("  and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("  union all     ");
            // SC sales for opd patients. Unlike the two branches above, note here is a.note alone,
            // without naration appended.
            sb1.Append("  select a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count, a.note, a.cancelled, a.billtime, a.rep_code, a.ord_no, a.comp_code,     ");
            sb1.Append("  a.Ddate,c.bs_date, a.inv_no, a.hospid as pt_code, b.pname as particular,a.amount+a.freight-isnull(a.roundoff,0)  as amount , a.cc_charge, a.cc_Free,     ");
            sb1.Append("  a.discount+a.claim+a.rd+a.scheme+a.extra as discount,a.vat, isnull(a.vat_Free,0) as vat_free,     ");
            sb1.Append("  (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_Free,0)-isnull(a.roundoff,0) ) as net,@userid, d.username, b.address, '' as reg_no, a.ipd, ' ' as Mark, a.PayMode  ,    ");
            sb1.Append("  0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery,@login_id,@session_id    ");
            sb1.Append("  from tsalesb a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=c.ad_date  left join userlist d on a.[user]=d.userid      ");
            sb1.Append("  left join tsalesboo  f on a.inv_no=f.inv_no     ");
            sb1.Append("  where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            sb1.Append("  A.SALESTYPE='SC' AND      ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end and      ");
            sb1.Append("   a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("  and a.opd=1     ");
            sb1.Append("  and ( b.pname like '%%')    ");
            sb1.Append("  and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("      ");
            sb1.Append("      ");
            sb1.Append("  union all     ");
            sb1.Append("   select a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count, a.note+a.naration as note, a.cancelled, a.billtime, a.rep_code, a.ord_no, a.comp_code, a.Ddate,c.bs_date,     ");
            // SR and IP sales with neither flag set: member sales show the member's hospid and
            // pname, other sales show the account code and its particular from ac_code_view.
            sb1.Append("   a.inv_no, case when a.member=1 then a.hospid else a.pt_code end as pt_code, case when a.member=1 then g.pname else b.particular end as particular ,     ");
            sb1.Append("   a.amount+a.freight-isnull(a.roundoff,0) as amount ,a.cc_charge, a.cc_Free, a.discount+a.claim+a.rd+a.scheme+a.extra as discount,a.vat, isnull(a.vat_Free,0) as vat_free,     ");
            sb1.Append("   (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_Free,0)-isnull(a.roundoff,0) )as net , @userid, d.username, b.address, b.reg_no, a.ipd, ' ' as Mark, a.PayMode     ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery ,@login_id,@session_id    ");
            // G is joined only for the member name. b comes from ac_code_view keyed on PT_CODE, so
            // its particular filter below still applies to member rows.
            sb1.Append("    from tsalesb a left JOIN  ac_code_view b ON A.PT_CODE=B.AC_CODE left join calendar c on a.ddate=c.ad_date left join userlist d on a.[user]=d.userid     ");
            sb1.Append("   left join tsalesboo  f on a.inv_no=f.inv_no     ");
            sb1.Append("   left join MEMBER G ON a.hospid=g.hospid     ");
            sb1.Append("   Where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            sb1.Append("   (A.SALESTYPE in ('SR' , 'IP')  ) and    ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end and      ");
            sb1.Append("  a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("  and    ");
            sb1.Append("   a.ipd=0 AND A.OPD=0     ");
            sb1.Append("   and ( b.particular like '%%')    ");
            // @cash = 1 is required by this branch and by every branch after it, so passing 0
            // leaves only the three SC branches in the result.
            sb1.Append("     AND (@cash = 1)    ");
            sb1.Append("   and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("      ");
            sb1.Append("   union all     ");
            sb1.Append("   select a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count, a.note+a.naration as note, a.cancelled, a.billtime,     ");
            sb1.Append("   a.rep_code, a.ord_no, a.comp_code, a.Ddate,c.bs_date, a.inv_no,a.ipdno as pt_code,b.pname as particular,a.amount+a.freight-isnull(a.roundoff,0) as amount,a.cc_charge,a.cc_Free  ,     ");
            sb1.Append("   a.discount+a.claim+a.rd+a.scheme+a.extra as discount ,a.vat, isnull(a.vat_Free,0) as vat_free,     ");
            sb1.Append("   (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_Free,0)-isnull(a.roundoff,0) )as net , @userid, d.username, b.address, '' as reg_no,  a.ipd, ' ' as Mark, a.PayMode     ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery ,@login_id,@session_id    ");
            sb1.Append("   from tsalesb a left JOIN  member b ON A.hospid=B.hospid left join calendar c on a.ddate=c.ad_date left join userlist d on a.[user]=d.userid     ");
            sb1.Append("   left join tsalesboo  f on a.inv_no=f.inv_no     ");
            sb1.Append("   where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            // ipd branch for sales types SR, IP and CH, named from member by hospid.
            sb1.Append("   ( A.SALESTYPE in ('SR','IP', 'CH' )  ) and     ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end and      ");
            sb1.Append("  a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("  and    ");
            sb1.Append("   a.ipd=1     ");
            sb1.Append("   and ( b.pname like '%%')    ");
            sb1.Append("      AND (@cash = 1)    ");
            sb1.Append("   and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("      ");
            sb1.Append("   union all     ");
            sb1.Append("   select a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count, a.note+a.naration as note, a.cancelled,     ");
            sb1.Append("   a.billtime, a.rep_code, a.ord_no, a.comp_code, a.Ddate,c.bs_date, a.inv_no, a.HOSPID as pt_code,     ");
            sb1.Append("   b.pname as particular,a.amount+a.freight-isnull(a.roundoff,0)  as amount,a.cc_charge,a.cc_Free , a.discount+a.claim+a.rd+a.scheme+a.extra as discount,a.vat, isnull(a.vat_Free,0) as vat_free,     ");
            sb1.Append("   (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_Free,0)-isnull(a.roundoff,0) )as net ,@userid, d.username, b.address, '' as reg_no, a.ipd, ' ' as Mark, a.PayMode     ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery ,@login_id,@session_id    ");
            sb1.Append("   from tsalesb a left JOIN  member b ON A.hospid=B.hospid left join calendar c on a.ddate=c.ad_date left join userlist d on a.[user]=d.userid     ");
            sb1.Append("   left join tsalesboo  f on a.inv_no=f.inv_no     ");
            sb1.Append("   Where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            // opd branch for sales types SR, CP and CH; pt_code is the hospid.
            sb1.Append("   ( A.SALESTYPE='SR' OR A.SALESTYPE='CP' or a.salestype='CH' ) and     ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end and      ");
            sb1.Append("  a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("  and    ");
            sb1.Append("   a.opd=1     ");
            sb1.Append("   and ( b.pname like '%%')    ");
            sb1.Append("      AND (@cash = 1)    ");
            sb1.Append("   and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("      ");
            sb1.Append("   union all     ");
            sb1.Append("   select a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count, a.note, a.cancelled, a.billtime, a.rep_code, a.ord_no, a.comp_code, a.Ddate,c.bs_date,     ");
            sb1.Append("   a.inv_no,a.pt_code,b.particular,a.amount+a.freight-isnull(a.roundoff,0)  as amount,a.cc_charge,a.cc_Free ,a.discount+a.claim+a.rd+a.scheme+a.extra as discount,a.vat, isnull(a.vat_Free,0) as vat_free,     ");
            sb1.Append("   (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_Free,0)-isnull(a.roundoff,0) )as net ,@userid, d.username, b.address, b.reg_no, a.ipd, ' ' as Mark, a.PayMode     ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery ,@login_id,@session_id    ");
            // CP sales without ipd are named from ac_code directly instead of ac_code_view.
            sb1.Append("   from tsalesb a left JOIN  ac_code b ON A.PT_CODE=B.AC_CODE left join calendar c on a.ddate=c.ad_date left join userlist d on a.[user]=d.userid     ");
            sb1.Append("   left join tsalesboo  f on a.inv_no=f.inv_no     ");
            sb1.Append("   Where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            sb1.Append("   ( a.salestype='CP' ) and     ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end      ");
            sb1.Append("  and    ");
            sb1.Append("  a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("   and a.ipd=0     ");
            sb1.Append("   and ( b.particular like '%%')    ");
            sb1.Append("      AND (@cash = 1)    ");
            sb1.Append("   and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("      ");
            // This is UNION, not UNION ALL. Set operators apply left to right, so identical rows
            // anywhere in this branch and every branch above it collapse into one; the branch
            // after it is appended as is.
            sb1.Append("   union     ");
            sb1.Append("   select a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count, a.note, a.cancelled, a.billtime, a.rep_code, a.ord_no, a.comp_code, a.Ddate,c.bs_date, a.inv_no,a.ipdno as pt_code,     ");
            sb1.Append("   b.pname as particular,a.amount+a.freight-isnull(a.roundoff,0)  as amount,a.cc_charge,a.cc_Free  ,a.discount+a.claim+a.rd+a.scheme+a.extra as discount,a.vat, isnull(a.vat_Free,0) as vat_free,     ");
            sb1.Append("   (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_Free,0)-isnull(a.roundoff,0)  )as net ,@userid, d.username, b.address, '' as reg_no, a.ipd, ' ' as Mark, a.PayMode     ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery ,@login_id,@session_id    ");
            sb1.Append("   from tsalesb a left JOIN  member b ON A.hospid=B.hospid left join calendar c on a.ddate=c.ad_date left join userlist d on a.[user]=d.userid     ");
            sb1.Append("   left join tsalesboo  f on a.inv_no=f.inv_no     ");
            sb1.Append("   where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            sb1.Append("   ( A.SALESTYPE='CP' ) and     ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end and    ");
            sb1.Append("  a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("  and    ");
            sb1.Append("   a.ipd=1     ");
            sb1.Append("   and ( b.pname like '%%')    ");
            sb1.Append("      AND (@cash = 1)    ");
            sb1.Append("   and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("      ");
            sb1.Append("   union ALL     ");
            sb1.Append("   select a.insurance, a.ssf, a.insurance_amount,a.[user], a.paid_id, a.paid_checked, a.tokennumber, a.div_id, a.hospid, a.member, a.print_count, a.note, a.cancelled,     ");
            sb1.Append("   a.billtime, a.rep_code, a.ord_no, a.comp_code, a.Ddate,c.bs_date, a.inv_no,a.ipdno as pt_code,b.pname as particular,     ");
            sb1.Append("   a.amount+a.freight-isnull(a.roundoff,0)  as amount,a.cc_charge,a.cc_Free  ,a.discount+a.claim+a.rd+a.scheme+a.extra as discount,a.vat, isnull(a.vat_Free,0) as vat_free,     ");
            sb1.Append("   (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_Free,0)-isnull(a.roundoff,0)  )as net , @userid, d.username, b.address, '' as reg_no,  a.ipd, ' ' as Mark, a.PayMode     ");
            sb1.Append("  , 0.00 as Non, 0.00 as Taxable, Tender, Paid, Cash, Card, delivery ,@login_id,@session_id    ");
            sb1.Append("   from tsalesb a left JOIN  member b ON A.hospid=B.hospid left join calendar c on a.ddate=c.ad_date left join userlist d on a.[user]=d.userid     ");
            sb1.Append("   left join tsalesboo  f on a.inv_no=f.inv_no     ");
            sb1.Append("   where     ");
            sb1.Append("  a.ddate>=@init and a.ddate<=@final AND     ");
            sb1.Append("   ( A.SALESTYPE='CP' ) and     ");
            sb1.Append("  A.FIRM=case when @firm=0 then a.firm else @firm end and      ");
            sb1.Append("  a.[user] =case when @user=0 then a.[user] else @user end    ");
            sb1.Append("  and    ");
            sb1.Append("    a.opd=1     ");
            sb1.Append("   and ( b.pname like '%%')    ");
            sb1.Append("      AND (@cash = 1)    ");
            sb1.Append("   and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and f.login_id=@login_id    ");
            sb1.Append("  and f.session_id=@session_id    ");
            sb1.Append("  and f.userid=@userid    ");
            sb1.Append("      ");
            // This ORDER BY belongs to the whole union feeding the INSERT. Reports read the stored
            // rows back with their own ORDER BY.
            sb1.Append("   order by a.ddate, a.inv_no    ");
            sb1.Append("      ");
            // Builds the final report rows: sales rows from tsalesbook with the filters that need
            // computed columns, plus negated credit-note rows from tCrnoteBook. Every reader
            // procedure uses this table only.
            sb1.Append("  insert into tsalesbookReport(sn, insurance_amount, insurance,[user], ssf, paid_checked, receivedby, tokennumber, MEMBER, rep_code, comp_code, compname, ddate,    ");
            sb1.Append("  bs_date, inv_No, pt_code, particular, reg_no, amount, cc_charge, cc_free, discount, vat, vat_free, net, userid, username,     ");
            sb1.Append("  address, ipd, mark, paymode, non, taxable, tender, paid, cash, card, delivery, ord_no, billtime, note, disc_pc, appby, reqby, tel_no,login_id,session_id)    ");
            // receivedby is the user name looked up from paid_id in userlist (alias k).
            sb1.Append("  select 1 as sn, a.insurance_amount, a.insurance,a.[user], a.ssf, a.paid_checked, k.username as receivedby, a.tokennumber, A.MEMBER, a.rep_code,     ");
            // compname joins the company name and the product division name with a space. ISNULL
            // keeps the company name when no division matches; a missing company makes the whole
            // value NULL.
            sb1.Append("  a.comp_code, b.compname+' '+ISNULL(j.division_name,'') as compname, a.ddate, a.bs_date, a.inv_No, a.pt_code, a.particular, a.reg_no,     ");
            // Dividing by 1 leaves each value unchanged.
            sb1.Append("  a.amount /1 as amount, a.cc_charge  /1 as cc_charge, a.cc_Free  /1 as cc_free, a.discount  /1 as discount, a.vat  /1 as vat,     ");
            sb1.Append("  a.vat_free  /1 as vat_free,  a.net  /1 as net, @userid,     ");
            sb1.Append("  a.username, a.address, a.ipd, a.mark, a.paymode, a.non, a.taxable, a.tender, a.paid, a.cash, a.card, a.delivery, a.ord_no, a.billtime, a.note, c.disc_pc, c.appby,     ");
            sb1.Append("  c.reqby, c.tel_no ,@login_id,@session_id    ");
            // tsalesb c supplies disc_pc, appby, reqby and tel_no. Its session columns are tested
            // in WHERE, so each invoice needs its tsalesb row for this session.
            sb1.Append("  from tsalesbook a left join cmplist b on a.comp_code=b.compcode left join tsalesb c on a.inv_no=c.inv_no     ");
            sb1.Append("  left join member z on z.hospid=a.hospid     ");
            sb1.Append("  left join member_name y on z.member_name_id=y.member_name_id     ");
            sb1.Append("  left join member_army_type x on z.army_type_id=x.army_type_id     ");
            sb1.Append("  left join member_rank d on z.rank_id=d.rank_id     ");
            sb1.Append("  left join member_pension e on z.pension_id=e.pension_id     ");
            sb1.Append("  left join member_unit f on z.units_id=f.unit_id     ");
            sb1.Append("  left join member_relation g on z.relation_id=g.relation_id      ");
            sb1.Append("  left join ORGANIZ h on z.ORGID=h.ORGID     ");
            sb1.Append("  left join member i on z.pid=i.hospid     ");
            sb1.Append("  left join product_division j on a.div_id=j.div_id     ");
            sb1.Append("  left join userlist k on a.paid_id=k.userid     ");
            sb1.Append("  where ( particular like '%%' OR a.pt_code like '%%' or A.tokennumber like '%%' )      ");
            // With @discount = 1, only rows with a positive discount survive. Discount 5 gives 5 =
            // 5 (kept); discount 0 gives 0 = 1 (dropped). With @discount = 0, both sides are 1 and
            // every row passes.
            sb1.Append("  and case when @discount=1 then a.discount else 1 end =case when @discount=1 and a.discount>0 then a.discount else 1 end      ");
            sb1.Append("  and    ");
            // Adding billtime to ddate gives the sale's full timestamp. A bound of '0' is replaced
            // by that same timestamp, so the bound never excludes a row. Otherwise the bound is
            // the range date plus the bound time. Example: ddate D at midnight plus billtime
            // '10:15' is D 10:15; with @initbilltime '09:00' and @init D, the lower bound is D
            // 09:00, so the row passes.
            sb1.Append("  ( (A.ddate+ A.billtime)between case when @initbilltime='0' then a.ddate+a.billtime else @init + @initbilltime end   and case when @finalbilltime='0' then a.ddate + a.billtime  else @final + @finalbilltime end )     ");
            // @cancelled = 0 keeps cancelled and uncancelled rows; 1 keeps only cancelled ones.
            sb1.Append("  and a.cancelled= case when @cancelled=0 then a.cancelled else @cancelled end     ");
            // With @comp_code = 0 both sides are 1, so even rows with a NULL comp_code pass,
            // unlike the self-comparison filters. Any other value keeps only that company. @div_id
            // on the next line follows the same pattern.
            sb1.Append("  and case when @comp_code=0 then 1 else  a.comp_code end = case when @comp_code=0 then 1 else @comp_code end     ");
            sb1.Append("  and case when @div_id=0 then 1 else a.div_id end = case when @div_id=0 then 1 else @div_id end     ");
            sb1.Append("  and a.login_id=@login_id    ");
            sb1.Append("  and a.session_id=@session_id    ");
            sb1.Append("  and a.userid=@userid    ");
            sb1.Append("  and c.login_id=@login_id    ");
            sb1.Append("  and c.session_id=@session_id    ");
            sb1.Append("  and c.userid=@userid    ");
            sb1.Append("   union all     ");
            // Credit notes become sn 3 rows with every money column negated. Sums over the report
            // therefore show sales minus returns, and member and insurance flags are zero on these
            // rows.
            sb1.Append("   select 3 as sn, 0 as insurance_amount, 0 as insurance, 0 as [user],0 as ssf, 0 as paid_checked, null as receivedby, 0 as tokennumber, 0 AS MEMBER, null as rep_code, comp_code, null as compname, ddate, bs_date, cr_no as inv_No, pt_code, particular, null as reg_no,      ");
            sb1.Append("   -amount  /1 as amount,     ");
            // Column names in later union branches are ignored and values go in by position, so
            // the second value aliased cc_charge still fills cc_free.
            sb1.Append("   -cc_charge  /1 as cc_charge, -cc_Free  /1 as  cc_charge,     ");
            sb1.Append("   -discount  /1 as  discount, -vat  /1 as  vat, 0 as vat_Free, -net  /1 as  net, @userid,     ");
            sb1.Append("   username, '' as address, ipd, null as  mark, null as paymode, non, taxable, 0 as tender, 0 as paid, 0 as cash,     ");
            sb1.Append("   0 as card, cast( 0 as bit) as delivery, null as ord_no, null as billtime, null as  note, null as disc_pc, null as appby, null as reqby, null as tel_no  ,@login_id,@session_id    ");
            sb1.Append("   from     ");
            sb1.Append("   tcrnotebook    ");
            sb1.Append("   where particular like '%%'    ");
            sb1.Append("    and case when @discount = 1 then discount else 1 end =case when @discount = 1 and discount > 0 then discount else 1 end      ");
            // Repeats the @returned guard. tCrnoteBook also has no rows for this session when
            // @returned is 0.
            sb1.Append("    AND (@returned = 1)    ");
            sb1.Append("    and login_id=@login_id    ");
            sb1.Append("  and session_id=@session_id    ");
            sb1.Append("  and userid=@userid    ");
            // Sorting by sn after date and invoice places a sale (1) before a return (3) that
            // shares the same date and number.
            sb1.Append("  order by a.ddate, a.inv_no, sn    ");
            sb1.Append("      ");
            sb1.Append("  commit transaction    ");
            sb1.Append("  end try    ");
            // The captured error is re-raised at severity 16, which does not end the catch block,
            // and the rollback then undoes the deletes and inserts above. The caller of the
            // procedure sees the original message.
            sb1.Append("  begin catch    ");
            sb1.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)    ");
            sb1.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()     ");
            sb1.Append("  raiserror(@err_msg,16,1)    ");
            sb1.Append("  rollback transaction    ");
            sb1.Append("  end catch    ");
            sb1.Append("  end    ");

            // Only creation is attempted here. Running the stored procedure is left to its caller,
            // and the outcome of the CREATE is recorded in the log either way.
            try
            { 
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                // Logs the procedure name, 1 for success or 0 for failure, the message, a route
                // string and a fixed code. The failure call below passes the exception text as the
                // message.
                SharedModify.PostModifyLog("sp_SalesBookByDateRange", 1, "Success", "api/SalesBookByDateRange", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesBookByDateRange", 0, ex.Message, "api/SalesBookByDateRange", 706);
            }



        }

        /// <summary>
        /// Creates the reader that returns a session's report rows from tsalesbookReport. It only
        /// sees rows that sp_SalesBookByDateRange has written for the same userid, login_id and
        /// session_id.
        /// </summary>
        public void SalesBookSelect()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("    ");
            sb1.Append(" CREATE proc  sp_SalesBookSelect @userid int,@login_id int,@session_id int,@search varchar(50)   ");
            sb1.Append(" as   ");
            sb1.Append(" begin   ");
            // paid_checked is returned a second time as an explicit bit named paid_check, ahead of
            // every stored column.
            sb1.Append(" select cast(paid_checked as bit) as paid_check, * From  tsalesbookReport   ");
            // Wrapping @search in % finds it anywhere in particular; an empty search matches every
            // row with a non-NULL particular, and a NULL @search makes the pattern NULL and
            // returns nothing.
            sb1.Append(" where particular like '%'+@search+'%' and  userid=@userid   ");
            sb1.Append("   and login_id=@login_id   ");
            sb1.Append("  and session_id=@session_id   ");
            // Uses the same order as the report insert, so returns follow their sales within each
            // date and invoice.
            sb1.Append(" order by ddate, inv_no, sn   ");
            sb1.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_SalesBookSelect", 1, "Success", "api/SalesBookSelect", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesBookSelect", 0, ex.Message, "api/SalesBookSelect", 706);
            }

        }

        /// <summary>
        /// Creates the totals query for the same session and search filter as sp_SalesBookSelect,
        /// so its sums match the rows that procedure lists.
        /// </summary>
        public void SalesBookSumSelect()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("    ");
            sb1.Append(" CREATE proc sp_SalesBookSumSelect @userid int,@login_id int,@session_id int,@search varchar(50)   ");
            sb1.Append(" as   ");
            sb1.Append(" begin   ");
            // Credit-note rows carry negated amounts, so each sum is already sales minus returns.
            // Example: one sale with net 500 and one return with net 120 gives net 380.
            sb1.Append("   select sum(a.amount)    as nAmount, sum(a.DISCOUNT)    as nDiscount, sum(a.vat)    as nvat, sum(a.vat_free)as vat_free,    ");
            sb1.Append("  sum(a.net)    as net, sum(a.card) as card, sum(a.cash)as cash, sum(a.cc_charge)   as cc_charge, sum(a.cc_free)     as cc_free from tsalesbookReport a    ");
            sb1.Append("  where particular like '%'+@search+'%' and  userid=@userid   ");
            sb1.Append("   and login_id=@login_id   ");
            sb1.Append("  and session_id=@session_id   ");
            sb1.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_SalesBookSumSelect", 1, "Success", "api/SalesBookSumSelect", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesBookSumSelect", 0, ex.Message, "api/SalesBookSumSelect", 706);
            }
        }

        /// <summary>
        /// Creates a count of report rows and of distinct member parties for one session.
        /// </summary>
        public void MemberCount()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("  create proc sp_MemberCount @userid int,@login_id int,@session_id int   ");
            sb1.Append("  as   ");
            sb1.Append("  begin   ");
            // cnt counts every row with a non-NULL pt_code, returns included; member counts each
            // pt_code once among rows with member = 1. Return rows have MEMBER 0 and are left out
            // of that count.
            sb1.Append("  select count( pt_code ) as cnt, count( distinct case when member=1 then pt_code else null end ) as member from tsalesbookReport   ");
            sb1.Append("   where  userid=@userid   ");
            sb1.Append("   and login_id=@login_id   ");
            sb1.Append("  and session_id=@session_id   ");
            sb1.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_MemberCount", 1, "Success", "api/MemberCount", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MemberCount", 0, ex.Message, "api/MemberCount", 706);
            }

        }
        /// <summary>
        /// Creates a per-party, per-product quantity and value summary from salrec for one firm,
        /// one sales type and one date range.
        /// </summary>
        public void GroupWiseReport()
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("    ");
            sb1.Append("  CREATE proc sp_GroupWiseReport @init datetime,@final datetime,@firm int,@salestype varchar(2)   ");
            sb1.Append("  as   ");
            sb1.Append("  begin   ");
            // Amount here is plain qty*rate, with no line discount or VAT, unlike the Non and
            // Taxable sums in the sales book.
            sb1.Append("  select a.pt_code,c.particular, a.md_code, b.prodname, sum(a.qty) as qty, sum(qty*rate) as amount   ");
            sb1.Append(" from salrec a left join drug b on a.md_code=b.md_code   ");
            sb1.Append(" left join csparty c on a.pt_code=c.code    ");
            sb1.Append(" where    ");
            // Firm and sales type are matched exactly, so 0 is not a wildcard here. BETWEEN
            // includes both end dates.
            sb1.Append("  a.ddate between @init and @final and a.firm=@firm and a.salestype=@salestype   ");
            sb1.Append(" group by a.md_code, b.prodname,a.pt_code,c.particular    ");
            sb1.Append(" order by a.pt_code   ");
            sb1.Append(" end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_GroupWiseReport", 1, "Success", "api/GroupWiseReport", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GroupWiseReport", 0, ex.Message, "api/GroupWiseReport", 706);
            }
        }

        /// <summary>
        /// Creates a summary of discounted sales for one firm and date range, grouped by ipd, sales
        /// type and member flag.
        /// </summary>
        public void GroupwiseDiscountExport()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("    ");
            sb1.Append(" create proc  sp_GroupwiseDiscountExport @init datetime,@final datetime,@firm int   ");
            sb1.Append(" as   ");
            sb1.Append(" begin   ");
            // Net here is amount − discount + vat only, without freight, scheme, claim, rd, extra,
            // card charges or roundoff, so it can differ from the sales-book net.
            sb1.Append("  select sum(a.amount) as amount, sum(a.discount) as discount, sum(a.vat) as vat,  sum(a.amount-a.discount+a.vat) as Net, a.ipd,    ");
            // Every sales type other than SC is labelled Credit. Because the grouping is by the
            // raw sales type, two non-SC types give two separate Credit rows.
            sb1.Append("  case when a.salestype='SC' then 'Cash' else 'Credit' end as p_type, case when a.member=1 then 'Member' else 'General' end as billmode    ");
            sb1.Append("  from sales a  where a.discount<>0  and a.ddate between @init and @final and a.firm=@firm group by a.ipd, a.salestype, a.member    ");
            sb1.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_GroupwiseDiscountExport", 1, "Success", "api/GroupwiseDiscountExport", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GroupwiseDiscountExport", 0, ex.Message, "api/GroupwiseDiscountExport", 706);
            }
        }

        /// <summary>
        /// Creates a referer summary: net sales per refid in the range, plus each referer's share
        /// of the overall net.
        /// </summary>
        public void ReferervsProduct()
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("    ");
            sb1.Append("   CREATE procedure  sp_RefererSalesReport  @init datetime, @final datetime,  @firm int      ");
            sb1.Append("  as      ");
            // @net first holds the firm's total net for the range, using the same terms as the
            // per-referer sum, so the percentages in Net_1 are shares of one total.
            sb1.Append("  declare @net numeric(12,2)      ");
            sb1.Append("  select @net=SUM( (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) )  )      ");
            sb1.Append("  from sales a      ");
            sb1.Append("  where ( a.ddate between @init and @final ) and a.FIRM=@firm      ");
            sb1.Append("  select a.refid, b.referer,      ");
            sb1.Append("  SUM( (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) )  ) as Net,      ");
            // Net_1 is the referer's net divided by @net through dbo.safeDivide, times 100,
            // rounded to two decimals. If safeDivide returns the quotient, a referer net of 500
            // against a total of 2000 gives 25.00.
            sb1.Append("  cast((dbo.safeDivide( SUM( (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) )  ), @net)*100) as numeric(12,2)) as Net_1     ");
            sb1.Append("  from sales a      ");
            sb1.Append("  left join referer b on a.REFID=b.REFID       ");
            sb1.Append("  where ( a.ddate between @init and @final) and a.FIRM=@firm      ");
            sb1.Append("  group by a.refid, b.referer  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_RefererSalesReport", 1, "Success", "api/RefererSalesReport", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RefererSalesReport", 0, ex.Message, "api/RefererSalesReport", 706);
            }
        }
        /// <summary>
        /// Creates a per-member net sales list for one organisation, firm and date range.
        /// </summary>
        public void OrganizationSalesReportExport()
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("    ");
            sb1.Append(" create procedure sp_SalesReportByOrgid @orgid int, @init datetime, @final datetime, @firm int     ");
            sb1.Append(" as     ");
            sb1.Append(" select c.orgid, c.orgname, a.hospid, b.pname,       ");
            sb1.Append(" sum(a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) ) as net     ");
            sb1.Append(" From sales a      ");
            sb1.Append(" left join member b on a.hospid=b.hospid     ");
            sb1.Append(" left join organiz c on b.orgid=c.orgid     ");
            // Testing c.orgid in WHERE drops every sale whose member has no organisation match, so
            // only the requested organisation's members appear.
            sb1.Append(" where c.orgid=@orgid and ( a.ddate between @init and @final) and a.firm=@firm     ");
            sb1.Append(" group by c.orgid, c.orgname, a.hospid, b.pname  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_SalesReportByOrgid", 1, "Success", "api/SalesReportByOrgid", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesReportByOrgid", 0, ex.Message, "api/SalesReportByOrgid", 706);
            }
        }

        /// <summary>
        /// Creates a product-level comparison of quantities and values between a last-year range
        /// and a current range, with returns subtracted and a growth percentage.
        /// </summary>
        public void IssueCompareReport()
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("    ");
            sb1.Append(" CREATE procedure sp_IssueCompareWithLastYear  @ly_init datetime, @ly_final datetime,  @init datetime, @final datetime, @firm int     ");
            sb1.Append(" as     ");
            sb1.Append(" select  a.dp_id, a.groupname as Department, a.COMPCODE, a.COMPNAME AS GroupName, a.md_code, a.prodname, SUM(ly_qty) as Ly_Qty, SUM(Ly_Amt) Ly_Amt, SUM(Qty) as Qty, SUM(Amt) as Amt ,      ");
            // Growth is (current qty − last-year qty) / last-year qty × 100 through
            // dbo.safedivide. Example: last year 80, current 100 gives 20 / 80 × 100 = 25.
            sb1.Append(" dbo.safedivide( sum(a.qty-a.ly_qty), sum( a.ly_qty) )*100.00 as Growth      ");
            sb1.Append("      ");
            sb1.Append(" from (     ");
            sb1.Append(" select c.dp_id, c.groupname, e.compcode, e.compname, a.md_code, d.prodname,      ");
            // Each line is counted into one bucket by its own date: last year, current, or
            // neither. A line dated between @ly_final and @init lies inside the WHERE range but
            // adds 0 to all four sums.
            sb1.Append(" SUM( case when a.ddate between @ly_init and @ly_final then  a.qty+a.free  else 0 end ) as LY_qty,      ");
            sb1.Append(" SUM( case when a.ddate between @ly_init and @ly_final then  (a.qty+a.free)*a.rate  else 0 end ) as LY_Amt,     ");
            sb1.Append(" SUM( case when a.ddate between @init and @final then  a.qty+a.free  else 0 end ) as Qty,      ");
            sb1.Append(" SUM( case when a.ddate between @init and @final then  (a.qty+a.free)*a.rate  else 0 end ) as Amt     ");
            sb1.Append("      ");
            sb1.Append(" from salrec a      ");
            sb1.Append(" left join sales b on a.inv_no=b.inv_no     ");
            sb1.Append(" left join division c on b.pt_code=c.dp_id     ");
            sb1.Append(" left join drug d on a.md_code=d.md_code     ");
            sb1.Append(" left join cmplist e on d.compcode=e.compcode     ");
            // One scan covers both periods from @ly_init to @final, so the last-year range is
            // expected to start before the current one.
            sb1.Append(" where (a.ddate between @ly_init and @final) and a.firm=@firm      ");
            sb1.Append(" group by c.dp_id, c.groupname, e.compcode, e.compname,  a.md_code, d.prodname     ");
            sb1.Append("      ");
            sb1.Append(" union all     ");
            sb1.Append("      ");
            sb1.Append(" select c.dp_id, c.groupname, e.compcode, e.compname,  a.md_code, d.prodname,      ");
            // The salretu half uses the same buckets but negates them. The outer GROUP BY then
            // adds sales and returns into net figures per product.
            sb1.Append(" -SUM( case when a.ddate between @ly_init and @ly_final then  a.qty+a.free  else 0 end ) as LY_qty,      ");
            sb1.Append(" -SUM( case when a.ddate between @ly_init and @ly_final then  (a.qty+a.free)*a.rate  else 0 end ) as LY_Amt,     ");
            sb1.Append(" -SUM( case when a.ddate between @init and @final then  a.qty+a.free  else 0 end ) as Qty,      ");
            sb1.Append(" -SUM( case when a.ddate between @init and @final then  (a.qty+a.free)*a.rate  else 0 end ) as Amt     ");
            sb1.Append("      ");
            sb1.Append(" from salretu a      ");
            sb1.Append(" left join crnote b on a.inv_no=b.cr_no     ");
            sb1.Append(" left join division c on b.pt_code=c.dp_id     ");
            sb1.Append(" left join drug d on a.md_code=d.md_code     ");
            sb1.Append(" left join cmplist e on d.compcode=e.compcode     ");
            sb1.Append(" where (a.ddate between @ly_init and @final) and a.firm=@firm      ");
            sb1.Append(" group by c.dp_id, c.groupname, e.compcode, e.compname,  a.md_code, d.prodname     ");
            sb1.Append("      ");
            sb1.Append("      ");
            sb1.Append(" ) a group by dp_id, groupname, md_code, prodname, COMPCODE, COMPNAME     ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_IssueCompareWithLastYear", 1, "Success", "api/IssueCompareWithLastYear", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IssueCompareWithLastYear", 0, ex.Message, "api/IssueCompareWithLastYear", 706);
            }
        }

        /// <summary>
        /// Creates a list of called tokens in a date range with the token's wait time and the users
        /// who billed, reviewed and dispensed it.
        /// </summary>
        public void TokenReport()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("  create procedure sp_TokenNumberByDate @init datetime, @final datetime    ");
            sb1.Append("  as    ");
            // del_min counts minute boundaries crossed between token creation and call time.
            // DATEDIFF counts boundaries, so 10:59:50 to 11:00:05 gives 1.
            sb1.Append("  select DATEDIFF(MINUTE,a.ddate, call_time) as del_min, a.counter, a.tokenNumber, a.ddate,    ");
            sb1.Append("   a.call_time, a.review_Date, c.username as bill_by, d.username as review_by, b.username as dispensed_by    ");
            sb1.Append("   from tokenNumber a    ");
            sb1.Append("   left join userlist b on a.USERID=b.userid    ");
            sb1.Append("   left join userlist c on a.bill_userid=c.userid    ");
            sb1.Append("   left join USERLIST d on a.review_id=d.userid    ");
            sb1.Append("  where called=1    ");
            // Casting ddate to DATE drops the time, so a token issued at any time on the @final
            // day is kept when @final is at midnight.
            sb1.Append("  and ( CAST( a.ddate AS DATE) between @init and @final)    ");
            sb1.Append("  order by call_time desc    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_TokenNumberByDate", 1, "Success", "api/TokenNumberByDate", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_TokenNumberByDate", 0, ex.Message, "api/TokenNumberByDate", 706);
            }
        }

        /// <summary>
        /// Creates a line listing of department issues (salrec type IS) and issue returns (salretu
        /// type IR) in a date range, with returns negated.
        /// </summary>
        public void IssueDepartmentReport()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("  create procedure sp_IssueStockReport @init datetime, @final datetime    ");
            sb1.Append("  as     ");
            // qty includes free units but amount uses only charged units. Example: qty 10, free 2,
            // rate 5 gives qty 12 and amount 50.
            sb1.Append("  select a.ddate, d.bs_date, a.inv_no, a.pt_code , b.groupname as Department, a.md_code, c.prodname, a.qty+a.free as qty, a.rate, a.qty*a.rate as amount    ");
            sb1.Append("  From salrec a    ");
            sb1.Append("  left join division b on a.pt_code=b.dp_id    ");
            sb1.Append("  left join drug c on a.md_code=c.md_code    ");
            sb1.Append("  left join calendar d on a.ddate=d.ad_date    ");
            sb1.Append("  where a.salestype='IS'    ");
            sb1.Append("  and ( a.ddate between @init and @final )    ");
            sb1.Append("  union all    ");
            // Return lines flip the sign of both quantity and amount, so adding the whole listing
            // gives net issues.
            sb1.Append("  select a.ddate, d.bs_date, a.inv_no, a.pt_code , b.groupname, a.md_code, c.prodname, -(a.qty+a.free) as qty, a.rate, -a.qty*a.rate as amount    ");
            sb1.Append("  From salretu a    ");
            sb1.Append("  left join division b on a.pt_code=b.dp_id    ");
            sb1.Append("  left join drug c on a.md_code=c.md_code    ");
            sb1.Append("  left join calendar d on a.ddate=d.ad_date    ");
            sb1.Append("  where a.salestype='IR'    ");
            sb1.Append("  and ( a.ddate between @init and @final )    ");
            sb1.Append("  order by a.ddate, a.inv_no    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_IssueStockReport", 1, "Success", "api/IssueStockReport", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IssueStockReport", 0, ex.Message, "api/IssueStockReport", 706);
            }
        }

        /// <summary>
        /// Creates a per-product net issue summary: issues and returns are each subtotalled, then
        /// added together.
        /// </summary>
        public void IssueGroupwiseReport()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("    create procedure sp_IssueStockSummaryReport @init datetime, @final datetime    ");
            sb1.Append("    as    ");
            // The outer query adds the positive issue subtotal and the negative return subtotal
            // for the same company, department and product. Example: issued 30 and returned 4
            // gives qty 26.
            sb1.Append("    select compname, Department, a.md_code, a.prodname, sum(qty) as qty, sum(amount) as amount  from(    ");
            sb1.Append("    select e.compname, b.groupname as Department, a.md_code, c.prodname, sum(a.qty+a.free) as qty, sum(a.qty*a.rate) as amount    ");
            sb1.Append("    From salrec a    ");
            sb1.Append("    left join division b on a.pt_code=b.dp_id    ");
            sb1.Append("    left join drug c on a.md_code=c.md_code    ");
            sb1.Append("    left join calendar d on a.ddate=d.ad_date    ");
            sb1.Append("    left join cmplist e on c.compcode=e.compcode    ");
            sb1.Append("    where a.salestype='IS'    ");
            sb1.Append("    and ( a.ddate between @init and @final )    ");
            sb1.Append("    group by e.compname, b.groupname, a.md_code, c.prodname    ");
            sb1.Append("    union all    ");
            sb1.Append("    select e.compname, b.groupname, a.md_code, c.prodname, SUM(-(a.qty+a.free)) as qty, SUM(-a.qty*a.rate) as amount    ");
            sb1.Append("    From salretu a    ");
            sb1.Append("    left join division b on a.pt_code=b.dp_id    ");
            sb1.Append("    left join drug c on a.md_code=c.md_code    ");
            sb1.Append("    left join calendar d on a.ddate=d.ad_date    ");
            sb1.Append("    left join cmplist e on c.compcode=e.compcode    ");
            sb1.Append("    where a.salestype='IR'    ");
            sb1.Append("    and ( a.ddate between @init and @final )    ");
            sb1.Append("    group by e.compname, b.groupname, a.md_code, c.prodname    ");
            sb1.Append("    ) a    ");
            sb1.Append("    group by compname, department, a.md_code, a.PRODNAME    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_IssueStockSummaryReport", 1, "Success", "api/IssueStockSummaryReport", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IssueStockSummaryReport", 0, ex.Message, "api/IssueStockSummaryReport", 706);
            }
        }

        /// <summary>
        /// Creates a single-row copay summary for a firm (0 means all firms) and a date range: card
        /// sales net, insured sales and returns net of the insured portion, and their difference.
        /// </summary>
        public void SalesSummaryCopay()
        {
            StringBuilder sb1 = new StringBuilder();

            sb1.Append("    ");
            sb1.Append(" CREATE PROCEDURE  sp_SalesSummaryCopay @firm int,@init datetime, @final datetime   ");
            sb1.Append(" AS   ");
            sb1.Append(" BEGIN   ");
            sb1.Append("     DECLARE @net_card numeric(16, 2);   ");
            sb1.Append("     DECLARE @net_sales numeric(16, 2);   ");
            sb1.Append("     DECLARE @net_return numeric(16, 2);   ");
            sb1.Append("     declare @net_copay numeric(16, 2);   ");
            sb1.Append("    ");
            sb1.Append("       ");
            // net_card sums the full net of SC sales paid partly or fully by card. COALESCE turns
            // "no matching rows" into 0 instead of NULL.
            sb1.Append(" SELECT @net_card = COALESCE(cast(SUM((a.amount + a.freight - a.discount - a.claim - a.rd - a.scheme - a.extra + a.vat + ISNULL(a.vat_Free, 0) + ISNULL(a.cc_charge, 0) + ISNULL(a.cc_free, 0) - ISNULL(a.roundoff, 0)))as numeric(16,2)), 0)   ");
            sb1.Append(" FROM sales a   ");
            sb1.Append(" WHERE firm = case when @firm=0 then firm else @firm end   ");
            sb1.Append("     AND salestype = 'SC'   ");
            sb1.Append("     AND card > 0   ");
            sb1.Append("     AND (ddate BETWEEN @init and @final);   ");
            sb1.Append("    ");
            sb1.Append("        ");
            // For insured sales the insured portion is subtracted, leaving the patient's share.
            // Example: net 1000 with insurance_amount 700 adds 300.
            sb1.Append(" SELECT @net_sales = COALESCE(cast(SUM((a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) - a.insurance_amount))as numeric(16,2)), 0)   ");
            sb1.Append(" FROM sales a   ");
            sb1.Append(" WHERE firm = case when @firm=0 then firm else @firm end   ");
            sb1.Append("    and insurance=1 and ( ddate between @init and @final )   ");
            sb1.Append("    ");
            sb1.Append("    ");
            sb1.Append("     ");
            sb1.Append("    ");
            sb1.Append("         ");
            // The same patient share is computed for insured credit notes in the range.
            sb1.Append(" SELECT @net_return = COALESCE(cast(SUM(( a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_Free,0)+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) - a.insurance_amount))as numeric(16,2)), 0)   ");
            sb1.Append(" FROM crnote a   ");
            sb1.Append(" WHERE firm = case when @firm=0 then firm else @firm end   ");
            sb1.Append("    and insurance=1 and ( ddate between @init and @final )   ");
            sb1.Append("    ");
            sb1.Append("    ");
            // Copay is patient share of sales minus that of returns. Example: sales 300 and
            // returns 40 give 260. Both inputs were COALESCEd, so this is never NULL.
            sb1.Append("     select @net_copay=@net_sales-@net_return   ");
            sb1.Append("    ");
            // Returns all four values as one row, so the caller always receives a row even when no
            // sales matched.
            sb1.Append("     SELECT @net_card AS net_card, @net_sales AS net_sales, @net_return AS net_return,@net_copay as net_copay;   ");
            sb1.Append(" END;   ");

            try
            { 
                DapperHelper.ExecuteSqlStatement(sb1.ToString(), null);
                SharedModify.PostModifyLog("sp_SalesSummaryCopay", 1, "Success", "api/SalesSummaryCopay", 706);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesSummaryCopay", 0, ex.Message, "api/SalesSummaryCopay", 706);
            }
        }
    }
}
