/*
 * Installs or replaces the database objects behind a sales-return register by sending batches of
 * T-SQL through DapperHelper.ExecuteSqlStatement. The batches create two per-session working
 * tables and an archive-shaped copy of the credit-note table, and add two columns to the working
 * tables. They also create three stored procedures: one fills the working tables from crnote and
 * CRNOTE_expired, one lists the rows and one totals them. DropProc has to run before the three
 * procedure-creating methods, because each of those uses a bare CREATE PROC that fails if the
 * procedure is already there. Failures never propagate: each method writes the exception message
 * to the console, and the procedure methods also record success or failure through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.SalesReturn
{
    /// <summary>
    /// Holds no state, so every method builds its own query and its methods can be called in any
    /// order, apart from the order the database objects need.
    /// </summary>
    public class SalesReturnBookModify
    {
        /// <summary>
        /// Removes the three report procedures so that the create methods that follow can run
        /// without a name clash. Each drop runs as its own batch inside its own try block, so if
        /// one drop fails the other two are still attempted.
        /// </summary>
        public void DropProc()
        {
            StringBuilder queryBuilder = new StringBuilder();

            // The existence test uses LIKE with wildcards, so any procedure whose name contains
            // this text satisfies it, while the drop below names one exact procedure. If only a
            // longer-named procedure matched, the drop would fail and the error would be written
            // to the console.
            queryBuilder.Append(" if exists (select name from sys.procedures ");
            queryBuilder.Append(" where (name like '%sp_SalesReturnBookInsert%' ) ");
            queryBuilder.Append(" ) ");
            queryBuilder.Append(" begin ");
            queryBuilder.Append(" drop proc sp_SalesReturnBookInsert   ");
            queryBuilder.Append(" end ");

            // A failure is written to the console and swallowed, so the caller gets no signal that
            // a drop did not happen.
            try
            {

                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
            }
            catch (Exception exc)
            {
                Console.Write("Error info:" + exc.Message);
            }

            // Clear lets the same builder be reused; without it the second batch would be appended
            // to the first and the first drop would be sent again.
            queryBuilder.Clear();
            queryBuilder.Append(" if exists (select name from sys.procedures ");
            queryBuilder.Append(" where (name like '%sp_SalesReturnBookSelect%' ) ");
            queryBuilder.Append(" ) ");
            queryBuilder.Append(" begin ");
            queryBuilder.Append(" drop proc sp_SalesReturnBookSelect   ");
            queryBuilder.Append(" end ");


            try
            {

                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
            }
            catch (Exception exc)
            {
                Console.Write("Error info:" + exc.Message);
            }

            queryBuilder.Clear();
            queryBuilder.Append(" if exists (select name from sys.procedures ");
            queryBuilder.Append(" where (name like '%sp_SalesReturnBookSum%' ) ");
            queryBuilder.Append(" ) ");
            queryBuilder.Append(" begin ");
            queryBuilder.Append(" drop proc sp_SalesReturnBookSum   ");
            queryBuilder.Append(" end ");
            try
            {

                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
            }
            catch (Exception exc)
            {
                Console.Write("Error info:" + exc.Message);
            }
        }

        /// <summary>
        /// Creates the first working table, which sp_SalesReturnBookInsert fills with one row per
        /// credit note. The CREATE TABLE has no existence check, so a second call fails and only
        /// writes the error to the console.
        /// </summary>
        public void tCrnoteBookCreate()
        {
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.Append(" create table tCrnoteBook( ");
            // The money columns are numeric(16,4), which keeps four decimal places of the net and
            // copay values computed by the insert procedure.
            queryBuilder.Append(" div_id\tint, paid_id\tint, paid_checked\tbit, rep_code\tint, comp_code\tint, cc_charge\tnumeric(16,4), cc_free\tnumeric(16,4), ddate\tdatetime,  ");
            queryBuilder.Append(" cr_no\tvarchar(11), pt_code\tint, amount\tnumeric(16,4), discount\tnumeric(16,4), VAT\tnumeric(16,4), ac_code\tint, salestype\tvarchar(2), ref_no\tvarchar(1), ");
            queryBuilder.Append(" userid\tint, naration\tvarchar(200), billtime\tvarchar(15), bs_date\tvarchar(10), Net\tnumeric(16,4), particular\tvarchar(50), CONTRA\tvarchar(50),  ");
            // Non and Taxable are numeric(2,2), which only holds values with magnitude below 1;
            // the insert procedure always writes 0.00 into them. The login_id and session_id
            // columns, together with userid, hold the session key that every procedure filters on.
            queryBuilder.Append(" USERNAME\tvarchar(50), ipd\tbit, Non\tnumeric(2,2), Taxable\tnumeric(2,2),login_id int ,session_id int ");
            queryBuilder.Append(" ); ");
            queryBuilder.Append("  ");
            try
            {

                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
            }
            catch (Exception exc)
            {
                Console.Write(" Error info:" + exc.Message);
            }
        }
        /// <summary>
        /// Creates the second working table, the one the Select and Sum procedures read. It adds sn
        /// and age to the first table's columns and drops div_id, paid_id, Non and Taxable.
        /// </summary>
        public void tCrNotebookReport()
        {
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.Append("  ");
            queryBuilder.Append(" create table tCrNotebookReport( ");
            queryBuilder.Append(" sn\tint, paid_checked\tbit, rep_code\tint, comp_code\tint, ddate\tdatetime, age\tint, cr_no\tvarchar(11), pt_code\tint, amount\tnumeric(16,4),  ");
            queryBuilder.Append(" discount\tnumeric(16,4), vat\tnumeric(16,4), ac_code\tint, salestype\tvarchar(2), naration\tvarchar(200), billtime\tvarchar(15), bs_date\tvarchar(10),  ");
            queryBuilder.Append(" net\tnumeric(16,4), particular\tvarchar(50), contra\tvarchar(50), username\tvarchar(50), ipd\tbit, ref_no\tvarchar(1), cc_charge\tnumeric(16,4),  ");
            queryBuilder.Append(" cc_Free\tnumeric(16,4),userid\tint,login_id int ,session_id int ");
            queryBuilder.Append(" ); ");
            try
            {

                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
            }
            catch (Exception exc)
            {
                Console.Write(" Error info:" + exc.Message);
            }
        }
        /// <summary>
        /// Adds the [user] and copay columns to both working tables. The insert procedure writes
        /// both columns, so this must run after the two table-creating methods and before
        /// sp_SalesReturnBookInsert is executed.
        /// </summary>
        public void Altertemptable()
        {
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.Append("  ");
            queryBuilder.Append("  ");
            // User is a reserved word in T-SQL, so the column name has to stay in brackets here
            // and in every query that uses it.
            queryBuilder.Append(" alter table tCrnoteBook ");
            queryBuilder.Append(" add [user] int ");
            queryBuilder.Append("  ");
            queryBuilder.Append(" alter table tCrNotebookReport ");
            queryBuilder.Append(" add [user] int ");
            queryBuilder.Append("  ");
            queryBuilder.Append(" alter table tCrnoteBook ");
            queryBuilder.Append(" add copay numeric(16,2)  ");
            queryBuilder.Append("  ");
            queryBuilder.Append(" alter table tCrNotebookReport ");
            queryBuilder.Append(" add copay numeric(16,2)  ");
            queryBuilder.Append("  ");
            // All four ALTER statements are sent as one batch, and any error reaches the same
            // catch and is only printed, so a caller cannot tell which column was added.
            try
            {

                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
            }
            catch (Exception exc)
            {
                Console.Write(" Error info:" + exc.Message);
            }
        }

        /// <summary>
        /// Creates CRNOTE_expired with the crnote columns the insert procedure reads, so the same
        /// select lists can run against both tables in its union branches.
        /// </summary>
        public void CrnoteExpiredCreate()
        {
            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.Append(" CREATE TABLE [dbo].[CRNOTE_expired]( ");
            queryBuilder.Append("     [FY] [varchar](1) NULL, ");
            queryBuilder.Append("     [FIRM] [int] NULL, ");
            queryBuilder.Append("     [SERIES] [varchar](2) NULL, ");
            queryBuilder.Append("     [SALESTYPE] [varchar](2) NULL, ");
            queryBuilder.Append("     [VAT_TYPE] [int] NULL, ");
            // CR_NO is the only column declared NOT NULL; the insert procedure copies it into both
            // working tables, and the report is ordered by it.
            queryBuilder.Append("     [CR_NO] [varchar](11) NOT NULL, ");
            queryBuilder.Append("     [DDATE] [datetime] NULL, ");
            queryBuilder.Append("     [BILLTIME] [varchar](11) NULL, ");
            queryBuilder.Append("     [PT_CODE] [int] NULL, ");
            queryBuilder.Append("     [SM_CODE] [int] NULL, ");
            queryBuilder.Append("     [DM_CODE] [int] NULL, ");
            queryBuilder.Append("     [DEPARTMENT] [bit] NULL, ");
            queryBuilder.Append("     [DP_ID] [int] NULL, ");
            queryBuilder.Append("     [NOTE] [varchar](100) NULL, ");
            queryBuilder.Append("     [USER] [int] NULL, ");
            queryBuilder.Append("     [POSTED] [bit] NULL, ");
            queryBuilder.Append("     [AC_CODE] [int] NULL, ");
            queryBuilder.Append("     [NARATION] [varchar](200) NULL, ");
            queryBuilder.Append("     [COMP_CODE] [int] NULL, ");
            queryBuilder.Append("     [REP_CODE] [int] NULL, ");
            queryBuilder.Append("     [HOSPID] [int] NULL, ");
            queryBuilder.Append("     [MEMBER] [bit] NULL, ");
            queryBuilder.Append("     [IPD] [bit] NULL, ");
            queryBuilder.Append("     [IPDNO] [int] NULL, ");
            queryBuilder.Append("     [OPD] [bit] NULL, ");
            // AMOUNT through SCHEME are float here, while CLAIM, RD, EXTRA and roundoff are
            // numeric. The insert procedure adds and subtracts both kinds in one expression.
            queryBuilder.Append("     [AMOUNT] [float] NULL, ");
            queryBuilder.Append("     [CC_CHARGE] [float] NULL, ");
            queryBuilder.Append("     [CC_FREE] [float] NULL, ");
            queryBuilder.Append("     [DISCOUNT] [float] NULL, ");
            queryBuilder.Append("     [VAT] [float] NULL, ");
            queryBuilder.Append("     [SCHEME] [float] NULL, ");
            queryBuilder.Append("     [CLAIM] [numeric](16, 4) NULL, ");
            queryBuilder.Append("     [RD] [numeric](16, 4) NULL, ");
            queryBuilder.Append("     [EXTRA] [numeric](16, 4) NULL, ");
            queryBuilder.Append("     [PAID] [numeric](16, 4) NULL, ");
            queryBuilder.Append("     [roundoff] [numeric](16, 4) NULL, ");
            queryBuilder.Append("     [taxable_amount] [numeric](16, 4) NULL, ");
            queryBuilder.Append("     [REMARKS] [varchar](100) NULL, ");
            queryBuilder.Append("     [SETTLE] [bit] NULL, ");
            queryBuilder.Append("     [SETTLE_AMOUNT] [numeric](12, 2) NULL, ");
            queryBuilder.Append("     [bedno] [varchar](20) NULL, ");
            queryBuilder.Append("     [prev_no] [varchar](11) NULL, ");
            queryBuilder.Append("     [settle_no] [varchar](11) NULL, ");
            queryBuilder.Append("     [cancel_id] [int] NULL, ");
            queryBuilder.Append("     [cancel_date] [datetime] NULL, ");
            queryBuilder.Append("     [new] [bit] NULL, ");
            queryBuilder.Append("     [div_id] [int] NULL, ");
            queryBuilder.Append("     [FRIEGHT] [numeric](12, 2) NULL, ");
            queryBuilder.Append("     [sync_with_ird] [bit] NULL, ");
            queryBuilder.Append("     [Is_realtime] [bit] NULL, ");
            queryBuilder.Append("     [prev_amount] [numeric](12, 2) NULL, ");
            queryBuilder.Append("     [ird_datetime] [datetime] NULL, ");
            queryBuilder.Append("     [refid] [int] NULL, ");
            queryBuilder.Append("     [insurance] [bit] NULL, ");
            queryBuilder.Append("     [freight] [numeric](12, 2) NULL, ");
            queryBuilder.Append("     [VAT_FREE] [numeric](12, 2) NULL, ");
            queryBuilder.Append("     [invoice_reverse] [bit] NULL, ");
            queryBuilder.Append("     [paid_id] [int] NULL, ");
            queryBuilder.Append("     [paid_date] [datetime] NULL, ");
            queryBuilder.Append("     [delivery_id] [int] NULL, ");
            queryBuilder.Append("     [delivery_date] [datetime] NULL, ");
            queryBuilder.Append("     [paid_checked] [bit] NULL, ");
            queryBuilder.Append("     [claim_code] [varchar](30) NULL, ");
            queryBuilder.Append("     [website_update] [bit] NULL, ");
            queryBuilder.Append("     [ssf] [bit] NULL, ");
            queryBuilder.Append("     [discount_print] [bit] NULL, ");
            queryBuilder.Append("     [branchcode] [datetime] NULL, ");
            queryBuilder.Append("     [cancelled] [bit] NULL, ");
            queryBuilder.Append("     [insurance_amount] [numeric](12, 2) NULL ");
            queryBuilder.Append(" )  ");

            try
            {

                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
            }
            catch (Exception exc)
            {
                Console.Write(" Error info:" + exc.Message);
            }

        }

         /// <summary>
         /// Creates sp_SalesReturnBookInsert, which rebuilds the calling session's report rows in
         /// two steps. It first fills tCrnoteBook from crnote, and from CRNOTE_expired in the
         /// Hospital branch, then copies a filtered and optionally scaled set into
         /// tCrNotebookReport. Callers then read that table through the Select and Sum procedures
         /// using the same userid, login_id and session_id.
         /// </summary>
         public void SalesReturnBookInsert()
        {
            StringBuilder queryBuilder = new StringBuilder();
            // @ddate picks the range mode: 1 filters on the dates @init to @final, 0 filters on
            // credit-note numbers @rninit to @rnfinal. A value of 0 passed for @firm, @pt_code,
            // @comp_code, @div_id or @user turns that filter off.
            queryBuilder.Append(" CREATE  proc   sp_SalesReturnBookInsert  @firm int ,@ddate bit,@init datetime,@final datetime,@rninit varchar(11),@rnfinal varchar(11),@ic bit,@pt_code int,@comp_code int ,@div_id int,@user int, @paidtype varchar(15),   ");
            queryBuilder.Append(" @salestype varchar(15),@userid int,@login_id int,@session_id int,@version varchar(20)   ");
            queryBuilder.Append(" as   ");
            queryBuilder.Append(" begin   ");
            queryBuilder.Append(" begin try         ");
            queryBuilder.Append("               begin transaction     ");
            // Clearing only this session's rows first keeps each run from adding duplicates to a
            // previous run, and leaves other sessions' rows alone. Both deletes sit inside the
            // transaction, so a failure later in the procedure restores the old rows.
            queryBuilder.Append(" delete from tCrnoteBook where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            queryBuilder.Append("    ");
            queryBuilder.Append(" delete from tCrNotebookReport where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            queryBuilder.Append("    ");
            queryBuilder.Append("    ");
            // Only 'Super' and 'Hospital' insert anything. With any other @version the working
            // tables stay empty after the deletes, and Select returns no rows.
            queryBuilder.Append(" if @version='Super'   ");
            queryBuilder.Append(" begin   ");
            queryBuilder.Append(" insert into tCrnoteBook(div_id, paid_id, paid_checked, rep_code, comp_code, cc_charge, cc_free, ddate, cr_no,    ");
            queryBuilder.Append(" pt_code, amount, discount, VAT, ac_code, salestype, ref_no, [user], naration, billtime, bs_date, Net,copay, particular, CONTRA, USERNAME, ipd, Non, Taxable,userid,login_id,session_id)   ");
            queryBuilder.Append("     ");
            queryBuilder.Append(" select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.pt_code, a.amount as amount,    ");
            // Discount folds discount, scheme, rd, claim and extra into one figure. For example 50
            // + 20 + 10 + 0 + 0 = 80. VAT_FREE is wrapped in ISNULL, but the other terms are not,
            // so a NULL in any of them makes the sum NULL.
            queryBuilder.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount , a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code,a.salestype,    ");
            queryBuilder.Append("  ' ' as ref_no, a.[user],    ");
            // Worked example: amount 1000, discount 50, rd 10, claim 0, extra 0, vat 117, VAT_FREE
            // NULL, cc_charge 5, cc_free 0, scheme 20, roundoff NULL gives 1000 - 50 - 10 + 117 +
            // 0 + 5 + 0 - 20 - 0 = 1042.
            queryBuilder.Append("  a.naration, a.billtime ,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra  )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net,    ");
            // Copay is the same net minus insurance_amount. With the numbers above and
            // insurance_amount 600 it is 1042 - 600 = 442. A NULL insurance_amount makes the
            // comparison unknown, so such rows get 0, just as rows with 0 do.
            queryBuilder.Append("  case when a.insurance_amount<>0 then  (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )-insurance_amount else 0 end as copay,    ");
            queryBuilder.Append("  b.particular,   ");
            queryBuilder.Append("  D.PARTICULAR AS CONTRA, E.USERNAME, a.ipd    ");
            queryBuilder.Append(" , 0.00 as Non, 0.00 as Taxable ,@userid,@login_id,@session_id   ");
            queryBuilder.Append("  from  ((((     ");
            queryBuilder.Append("     crnote a    ");
            queryBuilder.Append("  left join AC_CODE b on a.pt_code=b.AC_Code) left join calendar c on a.ddate=C.AD_DATE) LEFT JOIN AC_CODE D    ");
            queryBuilder.Append("  ON A.AC_CODE=D.AC_CODE ) LEFT JOIN USERLIST E ON A.[USER]=E.USERID) where    ");
            // With @firm = 0 the test compares a.firm to itself, which lets every firm through
            // except rows whose firm is NULL, since NULL = NULL is not true.
            queryBuilder.Append("  a.firm=case when @firm=0 then a.firm else @firm end  and    ");
            queryBuilder.Append("  a.ddate between @init and @final and    ");
            // The Super branch always filters by date and uses this fixed set of sales types. It
            // ignores @ddate, the credit-note number range and @salestype, and reads only crnote.
            queryBuilder.Append("  A.SALESTYPE IN ('WR', 'CS'  , 'ZD'  )    ");
            queryBuilder.Append("  end    ");
            queryBuilder.Append("    ");
            // The Hospital branch unions six selects: walk-in notes (ipd = 0 and opd = 0),
            // in-patient notes (ipd = 1) and out-patient notes (opd = 1), each taken from crnote
            // and from CRNOTE_expired. UNION ALL keeps any duplicate rows.
            queryBuilder.Append("  if @version='Hospital'   ");
            queryBuilder.Append("  Begin   ");
            queryBuilder.Append("    ");
            queryBuilder.Append("     ");
            queryBuilder.Append(" insert into tCrnoteBook(div_id, paid_id, paid_checked, rep_code, comp_code, cc_charge, cc_free, ddate, cr_no,    ");
            queryBuilder.Append(" pt_code, amount, discount, VAT, ac_code, salestype, ref_no,[user],  naration, billtime, bs_date, Net,copay, particular, CONTRA, USERNAME, ipd, Non, Taxable,userid, login_id,session_id)   ");
            queryBuilder.Append("     ");
            queryBuilder.Append("    ");
            // In this branch amount already includes the card charges minus roundoff, for example
            // 1000 + 5 + 0 - 0 = 1005. The Super branch stores the raw amount, so the amount
            // column means different things depending on @version.
            queryBuilder.Append("   ( select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,    ");
            queryBuilder.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,    ");
            queryBuilder.Append("  ' ' as ref_no, a.[user],    ");
            queryBuilder.Append("  a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net,    ");
            queryBuilder.Append("  case when a.insurance_amount<>0 then  (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )-insurance_amount else 0 end as copay,    ");
            queryBuilder.Append("  b.particular,    ");
            queryBuilder.Append("  D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd     ");
            queryBuilder.Append(" , 0.00 as Non, 0.00 as Taxable ,@userid,@login_id,@session_id   ");
            queryBuilder.Append("    ");
            queryBuilder.Append("   from crnote a    ");
            // Walk-in notes take their party name from CSPARTY by code, whereas the Super branch
            // looks it up in AC_CODE. A missing match leaves particular NULL.
            queryBuilder.Append("   left join CSPARTY b on a.pt_code=b.code    ");
            queryBuilder.Append("  left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON    ");
            queryBuilder.Append("  A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.ipd=0 and a.opd=0    ");
            queryBuilder.Append("  and  a.firm=case when @firm=0 then a.firm else @firm end   ");
            queryBuilder.Append("    ");
            // In number mode cr_no is varchar, so BETWEEN compares text character by character,
            // not as numbers.
            queryBuilder.Append(" and ((a.ddate between @init and @final and @ddate =1)   ");
            queryBuilder.Append("         or (a.cr_no between @rninit and @rnfinal and @ddate =0)) and    ");
            queryBuilder.Append("  a.salestype    ");
            queryBuilder.Append("    ");
            // The CASE gives NULL whenever it does not match, and comparing with NULL drops the
            // row. From crnote, 'All' keeps VR and YD notes and 'Salable' keeps only VR; 'Expired'
            // keeps nothing here.
            queryBuilder.Append("  =case when @salestype='All' and (a.salestype='VR' or a.salestype='YD') then a.salestype   ");
            queryBuilder.Append("  when @salestype='Salable' and a.salestype='VR' then a.salestype end   ");
            queryBuilder.Append("  union all   ");
            queryBuilder.Append("   select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,    ");
            queryBuilder.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,    ");
            queryBuilder.Append("  ' ' as ref_no, a.[user],    ");
            queryBuilder.Append("  a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net,    ");
            queryBuilder.Append("  case when a.insurance_amount<>0 then  (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )-insurance_amount else 0 end as copay,    ");
            queryBuilder.Append("  b.particular,    ");
            queryBuilder.Append("  D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd     ");
            queryBuilder.Append(" , 0.00 as Non, 0.00 as Taxable ,@userid,@login_id,@session_id   ");
            queryBuilder.Append("    ");
            // The CRNOTE_expired half of each pair accepts only @salestype = 'Expired' with sales
            // type YD, so 'All' and 'Salable' draw nothing from the archive table.
            queryBuilder.Append("   from CRNOTE_expired a    ");
            queryBuilder.Append("   left join CSPARTY b on a.pt_code=b.code    ");
            queryBuilder.Append("  left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON    ");
            queryBuilder.Append("  A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.ipd=0 and a.opd=0    ");
            queryBuilder.Append("  and  a.firm=case when @firm=0 then a.firm else @firm end   ");
            queryBuilder.Append("    ");
            queryBuilder.Append(" and ((a.ddate between @init and @final and @ddate =1)   ");
            queryBuilder.Append("         or (a.cr_no between @rninit and @rnfinal and @ddate =0)) and    ");
            queryBuilder.Append("  a.salestype    ");
            queryBuilder.Append("   =case when   @salestype ='Expired' and a.salestype='YD' then a.salestype   end )   ");
            queryBuilder.Append("  UNION all    ");
            // For in-patient notes the pt_code column carries ipdno, and the name comes from
            // member through hospid. A pt_code filter therefore matches admission numbers for
            // these rows.
            queryBuilder.Append("  (select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.ipdno as pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,    ");
            queryBuilder.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,     ");
            queryBuilder.Append("  ' ' as ref_no, a.[user],    ");
            queryBuilder.Append("  a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net,   ");
            queryBuilder.Append("  case when a.insurance_amount<>0 then  (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )-insurance_amount else 0 end as copay,    ");
            queryBuilder.Append("  b.pname as particular,    ");
            queryBuilder.Append("  D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd     ");
            queryBuilder.Append(" , 0.00 as Non, 0.00 as Taxable ,@userid,@login_id,@session_id   ");
            // The Hospital branch uses plain left joins without the nested parentheses of the
            // Super branch. Either form attaches the same lookups to each credit note.
            queryBuilder.Append("  from crnote a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON    ");
            queryBuilder.Append("  A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.ipd=1    ");
            queryBuilder.Append("  and  a.firm=case when @firm=0 then a.firm else @firm end   ");
            queryBuilder.Append("    ");
            queryBuilder.Append(" and ((a.ddate between @init and @final and @ddate =1)   ");
            queryBuilder.Append("         or (a.cr_no between @rninit and @rnfinal and @ddate =0)) and    ");
            queryBuilder.Append("  a.salestype   =case when @salestype='All' and (a.salestype='VR' or a.salestype='YD') then a.salestype   ");
            queryBuilder.Append("  when @salestype='Salable' and a.salestype='VR' then a.salestype end   ");
            queryBuilder.Append("  union all   ");
            queryBuilder.Append("  select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.ipdno as pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,    ");
            queryBuilder.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,     ");
            queryBuilder.Append("  ' ' as ref_no, a.[user],    ");
            queryBuilder.Append("  a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net,   ");
            queryBuilder.Append("  case when a.insurance_amount<>0 then  (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )-insurance_amount else 0 end as copay,    ");
            queryBuilder.Append("  b.pname as particular,    ");
            queryBuilder.Append("  D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd     ");
            queryBuilder.Append(" , 0.00 as Non, 0.00 as Taxable ,@userid,@login_id,@session_id   ");
            queryBuilder.Append("  from CRNOTE_expired a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON    ");
            queryBuilder.Append("  A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.ipd=1    ");
            queryBuilder.Append("  and  a.firm=case when @firm=0 then a.firm else @firm end   ");
            queryBuilder.Append("    ");
            queryBuilder.Append(" and ((a.ddate between @init and @final and @ddate =1)   ");
            queryBuilder.Append("         or (a.cr_no between @rninit and @rnfinal and @ddate =0)) and    ");
            queryBuilder.Append("  a.salestype =case when  @salestype ='Expired' and a.salestype='YD' then a.salestype   end )   ");
            queryBuilder.Append("     ");
            queryBuilder.Append("     ");
            queryBuilder.Append("     ");
            queryBuilder.Append("  UNION all    ");
            // For out-patient notes pt_code carries hospid, the same key used to look up the
            // patient name in member.
            queryBuilder.Append("  (select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.hospid as pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,    ");
            queryBuilder.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,    ");
            queryBuilder.Append("  ' ' as ref_no,a.[user],    ");
            queryBuilder.Append("  a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra  )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net,    ");
            queryBuilder.Append("  case when a.insurance_amount<>0 then  (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )-insurance_amount else 0 end as copay,    ");
            queryBuilder.Append("  b.pname as particular,    ");
            queryBuilder.Append("  D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd     ");
            queryBuilder.Append(" , 0.00 as Non, 0.00 as Taxable ,@userid,@login_id,@session_id   ");
            queryBuilder.Append("  from crnote a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON    ");
            queryBuilder.Append("  A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.opd=1    ");
            queryBuilder.Append("  and  a.firm=case when @firm=0 then a.firm else @firm end   ");
            queryBuilder.Append(" and ((a.ddate between @init and @final and @ddate =1)   ");
            queryBuilder.Append("         or (a.cr_no between @rninit and @rnfinal and @ddate =0))   ");
            queryBuilder.Append("   and    ");
            queryBuilder.Append("  a.salestype  =case when @salestype='All' and (a.salestype='VR' or a.salestype='YD') then a.salestype   ");
            queryBuilder.Append("  when @salestype='Salable' and a.salestype='VR' then a.salestype end   ");
            queryBuilder.Append("  union all   ");
            queryBuilder.Append("  select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.hospid as pt_code, a.amount+a.cc_charge+a.cc_free-isnull(a.roundoff,0) as amount,    ");
            queryBuilder.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount, a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code, a.salestype,    ");
            queryBuilder.Append("  ' ' as ref_no,a.[user],    ");
            queryBuilder.Append("  a.naration, a.billtime,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra  )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net,    ");
            queryBuilder.Append("  case when a.insurance_amount<>0 then  (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )-insurance_amount else 0 end as copay,    ");
            queryBuilder.Append("  b.pname as particular,    ");
            queryBuilder.Append("  D.PARTICULAR AS CONTRA , E.USERNAME, a.ipd     ");
            queryBuilder.Append(" , 0.00 as Non, 0.00 as Taxable ,@userid,@login_id,@session_id   ");
            queryBuilder.Append("  from CRNOTE_expired a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=C.AD_DATE LEFT JOIN AC_CODE D ON    ");
            queryBuilder.Append("  A.AC_CODE=D.AC_CODE  LEFT JOIN USERLIST E ON A.[USER]=E.USERID where a.opd=1    ");
            queryBuilder.Append("  and  a.firm=case when @firm=0 then a.firm else @firm end   ");
            queryBuilder.Append(" and ((a.ddate between @init and @final and @ddate =1)   ");
            queryBuilder.Append("         or (a.cr_no between @rninit and @rnfinal and @ddate =0))   ");
            queryBuilder.Append("   and    ");
            queryBuilder.Append("  a.salestype =case when   @salestype ='Expired' and a.salestype='YD' then a.salestype   end   ");
            queryBuilder.Append("  )   ");
            // This ends the Hospital branch. The steps below run for every @version and read
            // whatever tCrnoteBook now holds for this session.
            queryBuilder.Append("  end   ");
            queryBuilder.Append("    ");
            queryBuilder.Append("    ");
            // Every copied row gets sn = 1 and age = 0. The Select procedure orders on sn along
            // with date and number.
            queryBuilder.Append("  insert into tCrNotebookReport (sn, paid_checked, rep_code, comp_code, ddate, age, cr_no,[user], pt_code, amount, discount, vat, ac_code, salestype, naration,    ");
            queryBuilder.Append("  billtime, bs_date, net, copay,particular, contra, username, ipd, ref_no, cc_charge, cc_Free,userid,login_id,session_id)    ");
            queryBuilder.Append("   select 1 as sn , paid_checked, rep_code, comp_code, ddate, 0 as age, cr_no,[user], pt_code,    ");
            // When @ic is 1 each money column is divided by 1.6, for example 1005 / 1.6 = 628.125.
            // When @ic is 0 the division by 1 leaves the value unchanged.
            queryBuilder.Append("  amount/(case when @ic=0 then 1 else 1.6 end) as amount,    ");
            queryBuilder.Append("  discount/(case when @ic=0 then 1 else 1.6 end) as discount, vat/(case when @ic=0 then 1 else 1.6 end) as vat, ac_code, salestype, naration, billtime,    ");
            queryBuilder.Append("  bs_date, net/(case when @ic=0 then 1 else 1.6 end) as net,   ");
            queryBuilder.Append("  copay/(case when @ic=0 then 1 else 1.6 end) as copay,   ");
            queryBuilder.Append("  particular, contra, username, ipd, ref_no,    ");
            queryBuilder.Append("  cc_charge/(case when @ic=0 then 1 else 1.6 end) as cc_charge, cc_free/(case when @ic=0 then 1 else 1.6 end) as cc_Free ,@userid,@login_id,@session_id   ");
            queryBuilder.Append("  from tCrnoteBook   ");
            // LIKE '%%' matches any text, and ISNULL turns a NULL particular into an empty string,
            // so this line keeps every row.
            queryBuilder.Append("  where isnull(particular,'') like '%%'   ");
            // Each 0-means-all filter compares a column with itself, so rows with NULL in pt_code,
            // comp_code, div_id or [user] are left out even when that filter is off.
            queryBuilder.Append("   and pt_code=case when @pt_code=0 then pt_code else @pt_code end   ");
            queryBuilder.Append("   and   comp_code=case when @comp_code=0 then comp_code else @comp_code end   ");
            queryBuilder.Append("    and div_id=case when @div_id=0 then div_id else @div_id end   ");
            queryBuilder.Append("    and  [USER]=case when @user=0 then [user] else @user end   ");
            // 'All' compares 1 with 1 and keeps every row. 'Received' keeps rows with paid_checked
            // = 1. 'Not Received' keeps rows with paid_checked = 0 or NULL. Any other text makes
            // the right side NULL, so no rows are kept.
            queryBuilder.Append("   and  case when @paidtype='All' then 1 else isnull(paid_checked,0) end =case when @paidtype='All' then 1 when @paidtype='Not Received' then 0  when @paidtype='Received' then 1 end    ");
            // The session filter limits the copy to the rows this run just inserted into
            // tCrnoteBook.
            queryBuilder.Append("  and login_id=@login_id   ");
            queryBuilder.Append(" and session_id=@session_id   ");
            queryBuilder.Append(" and userid=@userid   ");
            // An ORDER BY on an INSERT ... SELECT does not fix the order rows come back in later,
            // so Select sorts again when it reads.
            queryBuilder.Append("  order by ddate, cr_no, sn    ");
            // The commit makes the deletes and both inserts visible together. Another session sees
            // either the previous report or the new one, never a partial one.
            queryBuilder.Append("   commit transaction         ");
            queryBuilder.Append("               end try         ");
            queryBuilder.Append("               begin catch         ");
            // The message, number and state are all captured, but only the message is passed on to
            // RAISERROR.
            queryBuilder.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            queryBuilder.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            // Severity 16 returns the error to the caller while the catch block keeps running, so
            // the rollback on the next line still undoes the deletes and inserts.
            queryBuilder.Append("               raiserror(@err_msg,16,1)         ");
            queryBuilder.Append("               rollback transaction         ");
            queryBuilder.Append("               end catch     ");
            queryBuilder.Append("  end   ");


            try
            {

                // Running this batch only creates the procedure. Its body runs later, when the API
                // calls sp_SalesReturnBookInsert.
                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
                // Status 1 with "Success" records that the procedure was created. The failure path
                // records status 0 with the exception text, for example when the procedure already
                // exists because DropProc was not run first.
                SharedModify.PostModifyLog("sp_SalesReturnBookInsert", 1, "Success", "api/SalesReturnBookInsert", 721);
            }
            catch (Exception exc)
            {
                Console.Write("Error info:" + exc.Message);
                SharedModify.PostModifyLog("sp_SalesReturnBookInsert", 0, exc.Message, "api/SalesReturnBookInsert", 721);

            }
        }
        /// <summary>
        /// Creates sp_SalesReturnBookSelect, which returns the report rows that
        /// sp_SalesReturnBookInsert left for the same userid, login_id and session_id.
        /// </summary>
        public void SalesReturnBookSelect()
        {
            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.Append("    ");
            queryBuilder.Append("  CREATE  proc  sp_SalesReturnBookSelect @userid int,@login_id int,@session_id int,@search varchar(50)   ");
            queryBuilder.Append("  as   ");
            queryBuilder.Append("  begin   ");
            queryBuilder.Append("     ");
            // Select * returns every tCrNotebookReport column, including the two added by
            // Altertemptable, so callers mapping the result depend on that table's current shape.
            queryBuilder.Append("  select * from tCrNotebookReport   ");
            queryBuilder.Append("  where userid=@userid and login_id=@login_id   ");
            queryBuilder.Append(" and session_id=@session_id   ");
            // An empty @search matches every row, a NULL particular (a party with no match in the
            // left join) as an empty one. A NULL @search makes the pattern NULL, which matches
            // nothing.
            queryBuilder.Append(" and isnull(particular,'') like '%'+@search+'%'   ");
            // Sorting by date and then credit-note number gives the register order; sn is always 1
            // for these rows, so it does not change the order.
            queryBuilder.Append("  order by ddate, cr_no, sn   ");
            queryBuilder.Append("  end ");
            // Like the insert method, this logs status 1 or 0 through SharedModify.PostModifyLog
            // so that a failed creation is recorded as well as printed.
            try
            {
                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
                SharedModify.PostModifyLog("sp_SalesReturnBookSelect", 1, "Success", "api/SalesReturnRegisterSelect", 721);
            }
            catch (Exception exc)
            {
                Console.Write("Error info:" + exc.Message);
                SharedModify.PostModifyLog("sp_SalesReturnBookSelect", 0, exc.Message, "api/SalesReturnRegisterSelect", 721);
            }
        }
        /// <summary>
        /// Creates sp_SalesReturnBookSum, which returns one row of totals over the same session
        /// rows and the same search filter as sp_SalesReturnBookSelect, so the totals match the
        /// listed rows.
        /// </summary>
        public void SalesReturnBookSum()
        {
            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.Append("    ");
            queryBuilder.Append("  CREATE proc sp_SalesReturnBookSum @userid int,@login_id int,@session_id int,@search varchar(50)   ");
            queryBuilder.Append("  as   ");
            queryBuilder.Append("  begin   ");
            queryBuilder.Append("  select    ");
            // Each sum is cast to numeric(16,2), so values stored with four decimals are rounded
            // to two in the totals. If no rows match, SUM gives NULL and the one returned row
            // holds NULL in every column.
            queryBuilder.Append("  cast(sum(amount) as numeric(16,2)) as  amount,    ");
            queryBuilder.Append("  cast(sum(discount) as numeric(16,2)) as  discount,    ");
            queryBuilder.Append("  cast(sum(vat) as numeric(16,2))as  vat,    ");
            queryBuilder.Append("  cast(sum(net) as numeric(16,2))as  Net,    ");
            queryBuilder.Append("  cast(sum(copay) as numeric(16,2))as  copay,    ");
            queryBuilder.Append("  cast(sum(cc_charge) as numeric(16,2))as  cc_charge,    ");
            queryBuilder.Append("  cast(sum(cc_free) as numeric(16,2))as  cc_free from tCrNotebookReport   ");
            queryBuilder.Append(" where userid=@userid and login_id=@login_id   ");
            queryBuilder.Append(" and session_id=@session_id   ");
            // The search filter must stay identical to the one in sp_SalesReturnBookSelect; if one
            // changed without the other, the totals would no longer match the listed rows.
            queryBuilder.Append(" and isnull(particular,'') like '%'+@search+'%'   ");

            queryBuilder.Append(" end ");
            // The procedure is created here and logged under its own route string; an existing
            // sp_SalesReturnBookSum makes this fail unless DropProc ran first.
            try
            {

                DapperHelper.ExecuteSqlStatement(queryBuilder.ToString());
                SharedModify.PostModifyLog("sp_SalesReturnBookSum", 1, "Success", "api/SalesReturnBookSum", 721);
            }
            catch (Exception exc)
            {
                Console.Write("Error info:" + exc.Message);
                SharedModify.PostModifyLog("sp_SalesReturnBookSum", 0, exc.Message, "api/SalesReturnBookSum", 721);
            }
        }
    }
}
