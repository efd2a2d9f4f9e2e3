/*
 * Installs the company-list stored procedures in SQL Server by sending T-SQL text. DropProc
 * removes sp_CmpListInsert, sp_CmpListUpdate, sp_CompanySetupReport and sp_CmpListDelete when
 * present, and each other method sends one CREATE PROCEDURE batch through
 * DapperHelper.ExecuteSqlStatement. CREATE PROCEDURE fails when the name already exists, so
 * DropProc has to run before the create methods on a database that already holds them. Each create
 * method logs its outcome through SharedModify.PostModifyLog, with status 1 and Success or 0 and
 * the exception message. Exceptions are caught and printed, never passed to the caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Web;
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    /// <summary>
    /// Keeps no fields, so an instance carries nothing from one call to the next and a caller may
    /// create a new one for each step.
    /// </summary>
    public class CmpList
    {
        /// <summary>
        /// Each block looks the name up in sys.procedures and drops the procedure only when a match
        /// is found, so a database without it passes that step without error. Each execution has
        /// its own try/catch, so a failed drop is printed and the following drops still run; none
        /// of them is logged through SharedModify.
        /// </summary>
        public void DropProc()
        {
            var sqlquery = new System.Text.StringBuilder();

            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_CmpListInsert%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_CmpListInsert   ");
            sqlquery.Append(" end ");

            try
            {
                // Null is given for parameters since the batch has no placeholders.
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                // A failure here is only written to the console, and the method goes on to the
                // next drop.
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_CmpListUpdate%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_CmpListUpdate   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_CompanySetupReport%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_CompanySetupReport   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_CmpListDelete%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_CmpListDelete   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


        }


        public void CompanyInsert()
        {
            var sqlquery = new System.Text.StringBuilder();

            // Each piece begins and ends with spaces so that, once joined, words from neighbouring
            // pieces stay apart; a piece without them could fuse two names into one.
            sqlquery.Append(" CREATE procedure sp_CmpListInsert(     ");
            sqlquery.Append("      @COMPCODE   int ,     ");
            sqlquery.Append("   @FIRM   int   ,     ");
            sqlquery.Append("   @COMPNAME   varchar (50)  ,     ");
            sqlquery.Append("   @ADDRESS   varchar (50)  ,     ");
            sqlquery.Append("   @AC_CODE   int   ,     ");
            // numeric(16, 4) holds up to twelve digits before the point and four after, so a value
            // such as 12.34567 is rounded to 12.3457 when passed in.
            sqlquery.Append("   @CUSTOM   numeric (16, 4)  ,     ");
            sqlquery.Append("   @NCBILL   bit   ,     ");
            sqlquery.Append("   @SUPERSTOCK   bit   ,     ");
            sqlquery.Append("   @ROFACTOR   numeric (16, 4)  ,     ");
            sqlquery.Append("   @COMMISSION   numeric (16, 4)  ,     ");
            sqlquery.Append("   @USER   int   ,     ");
            sqlquery.Append("   @NCTRADE   bit   ,     ");
            // SERIES and REF_CODE are varchar(1) and varchar(2), and a longer string passed to
            // them is cut to that length.
            sqlquery.Append("   @SERIES   varchar (1)  ,     ");
            sqlquery.Append("   @REF_CODE   varchar (2)  ,     ");
            sqlquery.Append("   @EXCISE   numeric (16, 4)  ,     ");
            sqlquery.Append("   @account_code   int   ,     ");
            sqlquery.Append("   @userid   int   ,     ");
            sqlquery.Append("   @tag   varchar (1)  ,     ");
            sqlquery.Append("   @lens   varchar (3)  ,     ");
            sqlquery.Append("   @ccOnRate   varchar (10)  ,     ");
            sqlquery.Append("   @income_code   int   ,     ");
            sqlquery.Append("   @cc_code   numeric (12, 2)   ,     ");
            sqlquery.Append("   @discount_code   int   ,     ");
            sqlquery.Append("   @excise_code   int   ,     ");
            sqlquery.Append("   @disc   numeric (12, 2)  ,     ");
            sqlquery.Append("   @crdays   int   ,     ");
            sqlquery.Append("   @locked   bit   ,     ");
            sqlquery.Append("   @ExpiryCC   bit   ,     ");
            sqlquery.Append("   @sp_pc   numeric (12, 2)  ,     ");
            sqlquery.Append("   @tp_pc   numeric (12, 2)  ,     ");
            sqlquery.Append("   @mrp_pc   numeric (12, 2)  ,     ");
            sqlquery.Append("   @divsalesoff   bit   ,     ");
            sqlquery.Append("   @discon   bit   ,     ");
            sqlquery.Append("   @addcc   bit        ");
            sqlquery.Append("      ");
            sqlquery.Append(" )     ");
            sqlquery.Append("      ");
            sqlquery.Append(" as      ");
            sqlquery.Append(" begin      ");
            sqlquery.Append("      ");
            sqlquery.Append(" declare @x int      ");
            // The new code is one above the highest existing code. On an empty table max gives
            // NULL, isnull turns it into 100 and the first company gets 101; with a highest code
            // of 250 the next company gets 251.
            sqlquery.Append(" select @x = isnull(max(COMPCODE), 100)+1 from cmplist     ");

            sqlquery.Append("      ");
            sqlquery.Append(" insert into CMPLIST (     ");
            sqlquery.Append("       COMPCODE    ,     ");
            sqlquery.Append("   FIRM     ,     ");
            sqlquery.Append("   COMPNAME     ,     ");
            sqlquery.Append("   ADDRESS    ,     ");
            sqlquery.Append("   AC_CODE    ,     ");
            sqlquery.Append("   CUSTOM     ,     ");
            sqlquery.Append("   NCBILL     ,     ");
            sqlquery.Append("   SUPERSTOCK     ,     ");
            sqlquery.Append("   ROFACTOR    ,     ");
            sqlquery.Append("   COMMISSION    ,     ");
            // USER is a reserved word in T-SQL, so the column is written in brackets; the update
            // below does the same.
            sqlquery.Append("   [USER]     ,     ");
            sqlquery.Append("   NCTRADE     ,     ");
            sqlquery.Append("   SERIES     ,     ");
            sqlquery.Append("   REF_CODE   ,     ");
            sqlquery.Append("   EXCISE   ,     ");
            sqlquery.Append("   account_code     ,     ");
            sqlquery.Append("   userid   ,     ");
            sqlquery.Append("   tag    ,     ");
            sqlquery.Append("   lens    ,     ");
            sqlquery.Append("   ccOnRate     ,     ");
            sqlquery.Append("   income_code      ,     ");
            sqlquery.Append("   cc_code      ,     ");
            sqlquery.Append("   discount_code      ,     ");
            sqlquery.Append("   excise_code      ,     ");
            sqlquery.Append("   disc     ,     ");
            sqlquery.Append("   crdays      ,     ");
            sqlquery.Append("   locked      ,     ");
            sqlquery.Append("   ExpiryCC      ,     ");
            sqlquery.Append("   sp_pc     ,     ");
            sqlquery.Append("   tp_pc     ,     ");
            sqlquery.Append("   mrp_pc     ,     ");
            sqlquery.Append("   divsalesoff     ,     ");
            sqlquery.Append("   discon     ,     ");
            sqlquery.Append("   addcc          ");
            sqlquery.Append(" )     ");
            // SQL pairs values with the column list by position, so both lists must keep the same
            // order and count whenever a column is added.
            sqlquery.Append(" values(     ");
            sqlquery.Append("     @x    ,     ");
            sqlquery.Append("   @FIRM     ,     ");
            sqlquery.Append("   @COMPNAME     ,     ");
            sqlquery.Append("   @ADDRESS    ,     ");
            sqlquery.Append("   @AC_CODE    ,     ");
            sqlquery.Append("   @CUSTOM     ,     ");
            sqlquery.Append("   @NCBILL     ,     ");
            sqlquery.Append("   @SUPERSTOCK     ,     ");
            sqlquery.Append("   @ROFACTOR    ,     ");
            sqlquery.Append("   @COMMISSION    ,     ");
            sqlquery.Append("   @USER     ,     ");
            sqlquery.Append("   @NCTRADE     ,     ");
            sqlquery.Append("   @SERIES     ,     ");
            sqlquery.Append("   @REF_CODE   ,     ");
            sqlquery.Append("   @EXCISE   ,     ");
            sqlquery.Append("   @account_code     ,     ");
            sqlquery.Append("   @userid   ,     ");
            sqlquery.Append("   @tag    ,     ");
            sqlquery.Append("   @lens    ,     ");
            sqlquery.Append("   @ccOnRate     ,     ");
            sqlquery.Append("   @income_code      ,     ");
            sqlquery.Append("   @cc_code      ,     ");
            sqlquery.Append("   @discount_code      ,     ");
            sqlquery.Append("   @excise_code      ,     ");
            sqlquery.Append("   @disc     ,     ");
            sqlquery.Append("   @crdays      ,     ");
            sqlquery.Append("   @locked      ,     ");
            sqlquery.Append("   @ExpiryCC      ,     ");
            sqlquery.Append("   @sp_pc     ,     ");
            sqlquery.Append("   @tp_pc     ,     ");
            sqlquery.Append("   @mrp_pc     ,     ");
            sqlquery.Append("   @divsalesoff     ,     ");
            sqlquery.Append("   @discon     ,     ");
            sqlquery.Append("   @addcc       ");
            sqlquery.Append("      ");
            sqlquery.Append(" )     ");
            sqlquery.Append(" end  ");
            sqlquery.Append("  ");


            try
            {
                // CREATE PROCEDURE has to be alone in its batch, so the whole definition is sent
                // in one call by itself. If sp_CmpListInsert already exists the server refuses it
                // and control moves to the catch.
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                // The log entry carries the procedure name, status 1, the text Success, an
                // endpoint path and 1011; the catch sends the same name and path with status 0 and
                // the server's message.
                SharedModify.PostModifyLog("sp_CmpListInsert", 1, "Success", "api/CmpListix", 1011);
            }
            catch (Exception e)
            {
                // Console.Write adds no line break, so messages from several failures run together
                // on one line.
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CmpListInsert", 0, e.Message, "api/CmpListix", 1011);
            }

        }

        public void CompanyUpdate()
        {
            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append("   ");


            sqlquery.Append(" create procedure sp_CmpListUpdate   ");
            sqlquery.Append(" (   ");
            sqlquery.Append("      @COMPCODE   int ,   ");
            sqlquery.Append("   @FIRM   int   ,   ");
            sqlquery.Append("   @COMPNAME   varchar (50)  ,   ");
            sqlquery.Append("   @ADDRESS   varchar (50)  ,   ");
            sqlquery.Append("   @AC_CODE   int   ,   ");
            sqlquery.Append("   @CUSTOM   numeric (16, 4)  ,   ");
            sqlquery.Append("   @NCBILL   bit   ,   ");
            sqlquery.Append("   @SUPERSTOCK   bit   ,   ");
            sqlquery.Append("   @ROFACTOR   numeric (16, 4)  ,   ");
            sqlquery.Append("   @COMMISSION   numeric (16, 4)  ,   ");
            sqlquery.Append("   @USER   int   ,   ");
            sqlquery.Append("   @NCTRADE   bit   ,   ");
            sqlquery.Append("   @SERIES   varchar (1)  ,   ");
            sqlquery.Append("   @REF_CODE   varchar (2)  ,   ");
            sqlquery.Append("   @EXCISE   numeric (16, 4)  ,   ");
            sqlquery.Append("   @account_code   int   ,   ");
            sqlquery.Append("   @userid   int   ,   ");
            sqlquery.Append("   @tag   varchar (1)  ,   ");
            sqlquery.Append("   @lens   varchar (3)  ,   ");
            sqlquery.Append("   @ccOnRate   varchar (10)  ,   ");
            sqlquery.Append("   @income_code   int   ,   ");
            sqlquery.Append("   @cc_code   int   ,   ");
            sqlquery.Append("   @discount_code   int   ,   ");
            sqlquery.Append("   @excise_code   int   ,   ");
            sqlquery.Append("   @disc   numeric (12, 2)  ,   ");
            sqlquery.Append("   @crdays   int   ,   ");
            sqlquery.Append("   @locked   bit   ,   ");
            sqlquery.Append("   @ExpiryCC   bit   ,   ");
            sqlquery.Append("   @sp_pc   numeric (12, 2)  ,   ");
            sqlquery.Append("   @tp_pc   numeric (12, 2)  ,   ");
            sqlquery.Append("   @mrp_pc   numeric (12, 2)  ,   ");
            sqlquery.Append("   @divsalesoff   bit   ,   ");
            sqlquery.Append("   @discon   bit   ,   ");
            sqlquery.Append("   @addcc   bit      ");
            sqlquery.Append("    ");
            sqlquery.Append(" )   ");
            sqlquery.Append("    ");
            sqlquery.Append(" as   ");
            sqlquery.Append(" begin    ");
            sqlquery.Append("    ");
            // Every column except COMPCODE is assigned, so a caller changing one field must pass
            // the current values of all the others, or those columns take whatever is sent, NULL
            // included.
            sqlquery.Append(" update cmplist    ");
            sqlquery.Append(" set   ");
            sqlquery.Append("    ");
            sqlquery.Append(" FIRM=@FIRM,   ");
            sqlquery.Append(" COMPNAME=@COMPNAME,   ");
            sqlquery.Append(" ADDRESS=@ADDRESS,   ");
            sqlquery.Append(" AC_CODE=@AC_CODE,   ");
            sqlquery.Append(" CUSTOM=@CUSTOM,   ");
            sqlquery.Append(" NCBILL=@NCBILL,   ");
            sqlquery.Append(" SUPERSTOCK=@SUPERSTOCK,   ");
            sqlquery.Append(" ROFACTOR=@ROFACTOR,   ");
            sqlquery.Append(" COMMISSION=@COMMISSION,   ");
            sqlquery.Append(" [USER]=@USER,   ");
            sqlquery.Append(" NCTRADE=@NCTRADE,   ");
            sqlquery.Append(" SERIES=@SERIES,   ");
            sqlquery.Append(" REF_CODE=@REF_CODE,   ");
            sqlquery.Append(" EXCISE=@EXCISE,   ");
            sqlquery.Append(" account_code=@account_code,   ");
            sqlquery.Append(" userid=@userid,   ");
            sqlquery.Append(" tag=@tag,   ");
            sqlquery.Append(" lens=@lens,   ");
            sqlquery.Append(" ccOnRate=@ccOnRate,   ");
            sqlquery.Append(" income_code=@income_code,   ");
            sqlquery.Append(" cc_code=@cc_code,   ");
            sqlquery.Append(" discount_code=@discount_code,   ");
            sqlquery.Append(" excise_code=@excise_code,   ");
            sqlquery.Append(" disc=@disc,   ");
            sqlquery.Append(" crdays=@crdays,   ");
            sqlquery.Append(" locked=@locked,   ");
            sqlquery.Append(" ExpiryCC=@ExpiryCC,   ");
            sqlquery.Append(" sp_pc=@sp_pc,   ");
            sqlquery.Append(" tp_pc=@tp_pc,   ");
            sqlquery.Append(" mrp_pc=@mrp_pc,   ");
            sqlquery.Append(" divsalesoff=@divsalesoff,   ");
            sqlquery.Append(" discon=@discon,   ");
            sqlquery.Append(" addcc=@addcc   ");

            sqlquery.Append(" where    ");
            // COMPCODE picks the row and is not in the set list, so a company's code cannot be
            // changed through this procedure.
            sqlquery.Append(" COMPCODE=@COMPCODE   ");
            sqlquery.Append(" end   ");
            sqlquery.Append("    ");


            try
            {
                // As with the insert, an existing sp_CmpListUpdate makes this call fail, and the
                // failure is logged with status 0 instead of being thrown.
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_CmpListUpdate", 1, "Success", "api/CmpListix/Update", 1011);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CmpListUpdate", 0, e.Message, "api/CmpListix/Update", 1011);
            }

        }


        /// <summary>
        /// Creates sp_CompanySetupReport, which returns company rows with the particular column
        /// from ac_code, sorted by company name. The body has no BEGIN and END, so it runs to the
        /// end of the batch.
        /// </summary>
        public void CompanyReport()
        {
            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append("    CREATE PROC sp_CompanySetupReport @FIRM INT   ");
            sqlquery.Append("  AS   ");
            sqlquery.Append("  select a.*, b.particular    ");
            // A left join keeps companies whose ac_code has no match in ac_code; their particular
            // comes back NULL.
            sqlquery.Append(" from cmplist a left join ac_code b on a.ac_code=b.ac_code   ");
            // A @FIRM of 0 makes firm compare with itself and so lists every firm, while any other
            // value lists that firm only: 0 returns all companies and 3 returns those of firm 3. A
            // row whose firm is NULL fails the comparison either way and never appears.
            sqlquery.Append(" where a.firm=case when @FIRM=0 then a.firm else @firm end    ");
            sqlquery.Append(" order by a.compname ");

            try
            {
                // The batch holds only the CREATE, so executing it stores the procedure without
                // running the report.
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_CompanySetupReport", 1, "Success", "api/GetCompanySetupReport", 1011);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CompanySetupReport", 0, e.Message, "api/GetCompanySetupReport", 1011);
            }
        }

        /// <summary>
        /// Creates sp_CmpListDelete, which removes one company by code, but only when no drug row
        /// refers to it.
        /// </summary>
        public void CompanyDelete()
        {

            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append("  ");
            sqlquery.Append(" create PROCEDURE sp_CmpListDelete @compcode int  ");
            sqlquery.Append(" AS ");
            sqlquery.Append(" BEGIN ");
            // NOLOCK reads drug without waiting on other transactions' locks, so the check may
            // also see rows not yet committed.
            sqlquery.Append("     IF EXISTS (SELECT * FROM drug WITH (NOLOCK) WHERE compcode = @compcode) ");
            sqlquery.Append("     BEGIN ");
            // RAISERROR at severity 16 returns the message to the caller as an error but does not
            // end the procedure, which is why the delete sits in the ELSE branch rather than after
            // this block.
            sqlquery.Append("         RAISERROR('This record contains reference in drug! Cannot delete the record', 16, 1) WITH NOWAIT; ");
            sqlquery.Append("     END ");
            sqlquery.Append("     ELSE ");
            sqlquery.Append("     BEGIN ");
            // A code with no company row deletes nothing and raises no error.
            sqlquery.Append("         DELETE FROM cmplist WHERE compcode = @compcode; ");
            sqlquery.Append("     END ");
            sqlquery.Append(" END ");
            sqlquery.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_CmpListDelete", 1, "Success", "api/CmpListix/Delete", 1011);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CmpListDelete", 0, e.Message, "api/CmpListix/Delete", 1011);
            }

        }

    }
}
