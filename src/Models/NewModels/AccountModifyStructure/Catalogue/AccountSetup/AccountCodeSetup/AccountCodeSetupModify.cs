/*
 * Creates, through plain T-SQL batches, the stored procedures that insert, update, delete and read
 * rows of the AC_CODE table and of the category, config, sb_code, gr_code and sector tables, after
 * first dropping any procedure of the same name. Every method builds its batch in a StringBuilder
 * and hands the text to DapperHelper.ExecuteSqlStatement; no state is shared between methods.
 * DropProc has to run before the create methods, because CREATE PROCEDURE fails when a procedure
 * of that name already exists. Each create method reports its outcome through
 * SharedModify.PostModifyLog, and exceptions from ExecuteSqlStatement are caught and written to
 * the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.AccountCodeSetup
{
    /// <summary>
    /// Holds no fields, so an instance can be reused and its methods called repeatedly. The only
    /// ordering that matters is DropProc before any create method; otherwise each create fails,
    /// lands in its catch block and is logged with status 0 and the server's error message.
    /// </summary>
    public class AccountCodeSetupModify
    {
        /// <summary>
        /// Removes the nine procedures that the other methods create, one batch per procedure, so
        /// that the create methods can run again afterwards. Failures here are written to the
        /// console only and are not sent to PostModifyLog, unlike the create methods.
        /// </summary>
        public void DropProc()
        {
            // A single builder serves all nine batches; it is cleared before each new batch is
            // built, so the batches are sent one at a time and never combined.
            StringBuilder sqlCommand1 = new StringBuilder();
            // The existence check matches any procedure whose name contains the text between the
            // wildcards, and the conditional drop keeps the batch from raising an error when
            // nothing matches, for example on a first run against a database that has none of
            // these procedures.
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_AcCodeInsert%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_AcCodeInsert   ");
            sqlCommand1.Append(" end ");
            // Each batch has its own try block, so a failure on one drop is printed and the method
            // still goes on to the remaining drops.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }

            // Clear empties the builder; without it the next batch would start with the previous
            // statement, which would then be sent again together with the new one.
            sqlCommand1.Clear();
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_AcCodeUpdate%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_AcCodeUpdate   ");
            sqlCommand1.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }

            sqlCommand1.Clear();
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_AcCodeDelete%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_AcCodeDelete   ");
            sqlCommand1.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }

            sqlCommand1.Clear();
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_GetCategory%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_GetCategory   ");
            sqlCommand1.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }

            sqlCommand1.Clear();
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_ac_codeSelectbyItem%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_ac_codeSelectbyItem   ");
            sqlCommand1.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }

            sqlCommand1.Clear();
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_ac_code_SelectGroupCode%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_ac_code_SelectGroupCode   ");
            sqlCommand1.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }

            sqlCommand1.Clear();
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_ac_codeSelectSector%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_ac_codeSelectSector   ");
            sqlCommand1.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }

            sqlCommand1.Clear();
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_ac_codeSelectDepreciation_Maintainance%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_ac_codeSelectDepreciation_Maintainance   ");
            sqlCommand1.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }

            // The last drop covers the procedure created by AcCodeInsertUpdate; the eight before
            // it pair with the other create methods in the same order as those methods appear
            // below.
            sqlCommand1.Clear();
            sqlCommand1.Append(" if exists (select name from sys.procedures ");
            sqlCommand1.Append(" where (name like '%sp_accodeInsertUpdate%' ) ");
            sqlCommand1.Append(" ) ");
            sqlCommand1.Append(" begin ");
            sqlCommand1.Append(" drop proc sp_accodeInsertUpdate   ");
            sqlCommand1.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand1.ToString());
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
            }
        }
        /// <summary>
        /// Creates sp_AcCodeInsert, which adds one AC_CODE row inside a transaction and assigns its
        /// key itself as one more than the current largest code. What gets logged is the success or
        /// failure of creating the procedure, not of any later insert made through it.
        /// </summary>
        public void AcCodeInsert()
        {
            StringBuilder sqlCommand = new StringBuilder();
            // The builder adds no line breaks, so the whole procedure becomes one line of text.
            // The leading and trailing spaces in every fragment keep neighbouring tokens apart,
            // and a "--" comment added anywhere would swallow everything after it.
            sqlCommand.Append("    ");
            sqlCommand.Append(" CREATE procedure sp_AcCodeInsert(   ");
            sqlCommand.Append("  @AC_CODE int  ,   ");
            sqlCommand.Append("  @Ref_code varchar(6) ,   ");
            sqlCommand.Append("  @GR_CODE int ,   ");
            sqlCommand.Append("  @SB_CODE int ,   ");
            sqlCommand.Append("  @FIRM int ,   ");
            sqlCommand.Append("  @PARTICULAR varchar(50) ,   ");
            sqlCommand.Append("  @C_PERSON varchar(50) ,   ");
            sqlCommand.Append("  @REG_NO varchar(50) ,   ");
            sqlCommand.Append("  @ADDRESS varchar(50) ,   ");
            sqlCommand.Append("  @TELEPHONE varchar(50) ,   ");
            sqlCommand.Append("  @CR_LIMIT numeric(16, 4) ,   ");
            sqlCommand.Append("  @SECT_CODE int ,   ");
            sqlCommand.Append("  @LOCKED bit ,   ");
            sqlCommand.Append("  @WITHHELD bit ,   ");
            sqlCommand.Append("  @FIXED bit ,   ");
            sqlCommand.Append("  @BOSS bit ,   ");
            sqlCommand.Append("  @CR_DAYS int ,   ");
            sqlCommand.Append("  @TDS_CODE int ,   ");
            sqlCommand.Append("  @dep_code int ,   ");
            sqlCommand.Append("  @Main_Code int ,   ");
            sqlCommand.Append("  @serial int ,   ");
            sqlCommand.Append("  @inactive varchar(8) ,   ");
            sqlCommand.Append("  @DP_ID int ,   ");
            sqlCommand.Append("  @tds numeric(16, 4) ,   ");
            sqlCommand.Append("  @disc numeric(16, 4) ,   ");
            sqlCommand.Append("  @bank_code int ,   ");
            sqlCommand.Append("  @bankno varchar(30) ,   ");
            sqlCommand.Append("  @paymode varchar(6) ,   ");
            sqlCommand.Append("  @u_category varchar(1) ,   ");
            sqlCommand.Append("  @category int ,   ");
            sqlCommand.Append("  @debtor bit ,   ");
            sqlCommand.Append("  @supplier bit ,   ");
            sqlCommand.Append("  @shortname varchar(20) ,   ");
            sqlCommand.Append("  @BANK bit ,   ");
            sqlCommand.Append("  @CrCard bit ,   ");
            sqlCommand.Append("    ");
            sqlCommand.Append("  @term int ,   ");
            // A value longer than a parameter's declared length is cut to that length when it is
            // bound, without an error. For example, an eleven-character value for @mobileno is
            // stored as its first ten characters.
            sqlCommand.Append("  @mobileno varchar(10) ,   ");
            sqlCommand.Append("  @pan int ,   ");
            sqlCommand.Append("  @dda varchar(30) ,   ");
            sqlCommand.Append("  @ncda varchar(30) ,   ");
            sqlCommand.Append("    ");
            sqlCommand.Append("  @email varchar(100) ,   ");
            sqlCommand.Append("  @email1 varchar(100) ,   ");
            sqlCommand.Append("  @mobile1 varchar(10) ,   ");
            sqlCommand.Append("  @sect_code1 int    ");
            sqlCommand.Append(" )   ");
            sqlCommand.Append("    ");
            sqlCommand.Append(" as   ");
            sqlCommand.Append(" begin    ");
            // The try block and the explicit transaction wrap the key lookup and the insert
            // together, so the locks taken by the lookup are held until the commit.
            sqlCommand.Append("  begin try    ");
            sqlCommand.Append("    begin transaction    ");
            sqlCommand.Append("       ");
            sqlCommand.Append(" declare @max_ac_code int   ");
            // UPDLOCK with HOLDLOCK makes the max() read take update locks that last to the end of
            // the transaction. A second concurrent call therefore waits here instead of reading
            // the same maximum. Example: with a largest code of 1050, the new row gets 1051.
            sqlCommand.Append(" select @max_ac_code =  max(ac_code)+1 from AC_CODE with (updlock, holdlock)   ");
            // On an empty table max() returns NULL and NULL plus one is still NULL, so isnull
            // starts numbering at 1001. After that, the max-plus-one rule gives 1002, 1003 and so
            // on.
            sqlCommand.Append(" set @max_ac_code=isnull(@max_ac_code,1001)   ");
            sqlCommand.Append("    ");
            // The column list and the values list below are matched by position, and both hold 44
            // entries. Any column added, removed or reordered here has to change at the same place
            // in the values list.
            sqlCommand.Append(" insert into AC_CODE(   ");
            sqlCommand.Append("  AC_CODE   ,   ");
            sqlCommand.Append("  Ref_code  ,   ");
            sqlCommand.Append("  GR_CODE  ,   ");
            sqlCommand.Append("  SB_CODE  ,   ");
            sqlCommand.Append("  FIRM  ,   ");
            sqlCommand.Append("  PARTICULAR  ,   ");
            sqlCommand.Append("  C_PERSON  ,   ");
            sqlCommand.Append("  REG_NO  ,   ");
            sqlCommand.Append("  ADDRESS  ,   ");
            sqlCommand.Append("  TELEPHONE  ,   ");
            sqlCommand.Append("  CR_LIMIT  ,   ");
            sqlCommand.Append("  SECT_CODE  ,   ");
            sqlCommand.Append("  LOCKED  ,   ");
            sqlCommand.Append("  WITHHELD  ,   ");
            sqlCommand.Append("  FIXED  ,   ");
            sqlCommand.Append("  BOSS  ,   ");
            sqlCommand.Append("  CR_DAYS  ,   ");
            sqlCommand.Append("  TDS_CODE  ,   ");
            sqlCommand.Append("  dep_code  ,   ");
            sqlCommand.Append("  Main_Code  ,   ");
            sqlCommand.Append("  serial  ,   ");
            sqlCommand.Append("  inactive  ,   ");
            sqlCommand.Append("  DP_ID  ,   ");
            sqlCommand.Append("  tds  ,   ");
            sqlCommand.Append("  disc  ,   ");
            sqlCommand.Append("  bank_code  ,   ");
            sqlCommand.Append("  bankno  ,   ");
            sqlCommand.Append("  paymode  ,   ");
            sqlCommand.Append("  u_category  ,   ");
            sqlCommand.Append("  category  ,   ");
            sqlCommand.Append("  debtor  ,   ");
            sqlCommand.Append("  supplier  ,   ");
            sqlCommand.Append("  shortname  ,   ");
            sqlCommand.Append("  BANK  ,   ");
            sqlCommand.Append("  CrCard  ,   ");
            sqlCommand.Append("    ");
            sqlCommand.Append("  term  ,   ");
            sqlCommand.Append("  mobileno  ,   ");
            sqlCommand.Append("  pan  ,   ");
            sqlCommand.Append("  dda  ,   ");
            sqlCommand.Append("  ncda  ,   ");
            sqlCommand.Append("    ");
            sqlCommand.Append("  email  ,   ");
            sqlCommand.Append("  email1  ,   ");
            sqlCommand.Append("  mobile1  ,   ");
            sqlCommand.Append("  sect_code1     ");
            sqlCommand.Append("    ");
            sqlCommand.Append(" )   ");
            sqlCommand.Append(" values(   ");
            // The key comes from the value computed under lock above, not from the caller's
            // parameters.
            sqlCommand.Append("  @max_ac_code   ,   ");
            sqlCommand.Append("  @Ref_code  ,   ");
            sqlCommand.Append("  @GR_CODE  ,   ");
            sqlCommand.Append("  @SB_CODE  ,   ");
            sqlCommand.Append("  @FIRM  ,   ");
            sqlCommand.Append("  @PARTICULAR  ,   ");
            sqlCommand.Append("  @C_PERSON  ,   ");
            sqlCommand.Append("  @REG_NO  ,   ");
            sqlCommand.Append("  @ADDRESS  ,   ");
            sqlCommand.Append("  @TELEPHONE  ,   ");
            sqlCommand.Append("  @CR_LIMIT  ,   ");
            sqlCommand.Append("  @SECT_CODE  ,   ");
            sqlCommand.Append("  @LOCKED  ,   ");
            sqlCommand.Append("  @WITHHELD  ,   ");
            sqlCommand.Append("  @FIXED  ,   ");
            sqlCommand.Append("  @BOSS  ,   ");
            sqlCommand.Append("  @CR_DAYS  ,   ");
            sqlCommand.Append("  @TDS_CODE  ,   ");
            sqlCommand.Append("  @dep_code  ,   ");
            sqlCommand.Append("  @Main_Code  ,   ");
            sqlCommand.Append("  @serial  ,   ");
            sqlCommand.Append("  @inactive  ,   ");
            sqlCommand.Append("  @DP_ID  ,   ");
            sqlCommand.Append("  @tds  ,   ");
            sqlCommand.Append("  @disc  ,   ");
            sqlCommand.Append("  @bank_code  ,   ");
            sqlCommand.Append("  @bankno  ,   ");
            sqlCommand.Append("  @paymode  ,   ");
            sqlCommand.Append("  @u_category  ,   ");
            sqlCommand.Append("  @category  ,   ");
            sqlCommand.Append("  @debtor  ,   ");
            sqlCommand.Append("  @supplier  ,   ");
            sqlCommand.Append("  @shortname  ,   ");
            sqlCommand.Append("  @BANK  ,   ");
            sqlCommand.Append("  @CrCard  ,   ");
            sqlCommand.Append("  @term  ,   ");
            sqlCommand.Append("  @mobileno  ,   ");
            sqlCommand.Append("  @pan  ,   ");
            sqlCommand.Append("  @dda  ,   ");
            sqlCommand.Append("  @ncda  ,   ");
            sqlCommand.Append("  @email  ,   ");
            sqlCommand.Append("  @email1  ,   ");
            sqlCommand.Append("  @mobile1  ,   ");
            sqlCommand.Append("  @sect_code1     ");
            sqlCommand.Append("     ");
            sqlCommand.Append(" )   ");
            // The commit releases the locks taken by the max() lookup. The procedure returns no
            // result set, so the assigned code is not reported to the caller.
            sqlCommand.Append(" commit transaction   ");
            sqlCommand.Append(" end try    ");
            // Any error inside the try block lands here, such as a constraint violation or a value
            // that cannot be converted to its column type, and its message is captured with
            // ERROR_MESSAGE.
            sqlCommand.Append(" begin catch    ");
            sqlCommand.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sqlCommand.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // Severity 16 returns the captured message to the caller as an error. The transaction
            // opened above is then rolled back, which undoes the insert and releases the lookup
            // locks.
            sqlCommand.Append(" raiserror(@err_msg,16,1)   ");
            sqlCommand.Append(" rollback transaction   ");
            sqlCommand.Append(" end catch   ");
            sqlCommand.Append(" end ");
            // If sp_AcCodeInsert already exists, the CREATE fails and ends in the catch block, so
            // DropProc has to run first for a recreate to succeed.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                // The log call records the procedure name, 1 for success or 0 for failure, the
                // message, a route string and the number 464. Every create method in this class
                // uses the same shape.
                SharedModify.PostModifyLog("sp_AcCodeInsert", 1, "Success", "api/AccodeAll", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                // On failure, the server's error message is printed to the console and then logged
                // in place of "Success".
                SharedModify.PostModifyLog("sp_AcCodeInsert", 0, error.Message, "api/AccodeAll", 464);
            }

        }

        /// <summary>
        /// Creates sp_AcCodeUpdate, which rewrites the columns of one AC_CODE row chosen by its
        /// key, inside a transaction with the same error handling as sp_AcCodeInsert.
        /// </summary>
        public void AcCodeUpdate()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("    ");
            // The parameter list matches sp_AcCodeInsert name for name and type for type, so the
            // same set of values can be bound to either procedure.
            sqlCommand.Append(" create procedure sp_AcCodeUpdate(   ");
            sqlCommand.Append("  @AC_CODE int  ,   ");
            sqlCommand.Append("  @Ref_code varchar(6) ,   ");
            sqlCommand.Append("  @GR_CODE int ,   ");
            sqlCommand.Append("  @SB_CODE int ,   ");
            sqlCommand.Append("  @FIRM int ,   ");
            sqlCommand.Append("  @PARTICULAR varchar(50) ,   ");
            sqlCommand.Append("  @C_PERSON varchar(50) ,   ");
            sqlCommand.Append("  @REG_NO varchar(50) ,   ");
            sqlCommand.Append("  @ADDRESS varchar(50) ,   ");
            sqlCommand.Append("  @TELEPHONE varchar(50) ,   ");
            sqlCommand.Append("  @CR_LIMIT numeric(16, 4) ,   ");
            sqlCommand.Append("  @SECT_CODE int ,   ");
            sqlCommand.Append("  @LOCKED bit ,   ");
            sqlCommand.Append("  @WITHHELD bit ,   ");
            sqlCommand.Append("  @FIXED bit ,   ");
            sqlCommand.Append("  @BOSS bit ,   ");
            sqlCommand.Append("  @CR_DAYS int ,   ");
            sqlCommand.Append("  @TDS_CODE int ,   ");
            sqlCommand.Append("  @dep_code int ,   ");
            sqlCommand.Append("  @Main_Code int ,   ");
            sqlCommand.Append("  @serial int ,   ");
            sqlCommand.Append("  @inactive varchar(8) ,   ");
            sqlCommand.Append("  @DP_ID int ,   ");
            sqlCommand.Append("  @tds numeric(16, 4) ,   ");
            sqlCommand.Append("  @disc numeric(16, 4) ,   ");
            sqlCommand.Append("  @bank_code int ,   ");
            sqlCommand.Append("  @bankno varchar(30) ,   ");
            sqlCommand.Append("  @paymode varchar(6) ,   ");
            sqlCommand.Append("  @u_category varchar(1) ,   ");
            sqlCommand.Append("  @category int ,   ");
            sqlCommand.Append("  @debtor bit ,   ");
            sqlCommand.Append("  @supplier bit ,   ");
            sqlCommand.Append("  @shortname varchar(20) ,   ");
            sqlCommand.Append("  @BANK bit ,   ");
            sqlCommand.Append("  @CrCard bit ,   ");
            sqlCommand.Append("  ");
            sqlCommand.Append("  @term int ,   ");
            sqlCommand.Append("  @mobileno varchar(10) ,   ");
            sqlCommand.Append("  @pan int ,   ");
            sqlCommand.Append("  @dda varchar(30) ,   ");
            sqlCommand.Append("  @ncda varchar(30) ,   ");
            sqlCommand.Append("  ");
            sqlCommand.Append("  @email varchar(100) ,   ");
            sqlCommand.Append("  @email1 varchar(100) ,   ");
            sqlCommand.Append("  @mobile1 varchar(10) ,   ");
            sqlCommand.Append("  @sect_code1 int    ");
            sqlCommand.Append(" )   ");
            sqlCommand.Append("    ");
            sqlCommand.Append(" as   ");
            sqlCommand.Append(" begin    ");

            sqlCommand.Append("    begin try        ");
            sqlCommand.Append("     begin transaction        ");
            sqlCommand.Append("    ");
            // Every column except AC_CODE is overwritten, so a caller has to send the current
            // value of any field it does not mean to change. A NULL sent here replaces the stored
            // value, or raises an error if the column does not allow NULL.
            sqlCommand.Append(" update ac_code    ");
            sqlCommand.Append(" set    ");
            sqlCommand.Append("    ");
            sqlCommand.Append("  Ref_code =@Ref_code,   ");
            sqlCommand.Append("  GR_CODE  =@GR_CODE ,   ");
            sqlCommand.Append("  SB_CODE  =@SB_CODE ,   ");
            sqlCommand.Append("  FIRM   =@FIRM,   ");
            sqlCommand.Append("  PARTICULAR =@PARTICULAR  ,   ");
            sqlCommand.Append("  C_PERSON   =@C_PERSON,   ");
            sqlCommand.Append("  REG_NO   =@REG_NO,   ");
            sqlCommand.Append("  ADDRESS  =@ADDRESS ,   ");
            sqlCommand.Append("  TELEPHONE =@TELEPHONE  ,   ");
            sqlCommand.Append("  CR_LIMIT  =@CR_LIMIT ,   ");
            sqlCommand.Append("  SECT_CODE =@SECT_CODE  ,   ");
            sqlCommand.Append("  LOCKED   =@LOCKED,   ");
            sqlCommand.Append("  WITHHELD =@WITHHELD  ,   ");
            sqlCommand.Append("  FIXED   =@FIXED,   ");
            sqlCommand.Append("  BOSS   =@BOSS,   ");
            sqlCommand.Append("  CR_DAYS =@CR_DAYS  ,   ");
            sqlCommand.Append("  TDS_CODE =@TDS_CODE  ,   ");
            sqlCommand.Append("  dep_code =@dep_code  ,   ");
            sqlCommand.Append("  Main_Code =@Main_Code  ,   ");
            sqlCommand.Append("  serial   =@serial,   ");
            sqlCommand.Append("  inactive =@inactive  ,   ");
            sqlCommand.Append("  DP_ID   =@DP_ID,   ");
            sqlCommand.Append("  tds   =@tds,   ");
            sqlCommand.Append("  disc  =@disc ,   ");
            sqlCommand.Append("  bank_code =@bank_code  ,   ");
            sqlCommand.Append("  bankno   =@bankno,   ");
            sqlCommand.Append("  paymode  =@paymode ,   ");
            sqlCommand.Append("  u_category =@u_category  ,   ");
            sqlCommand.Append("  category   =@category,   ");
            sqlCommand.Append("  debtor   =@debtor,   ");
            sqlCommand.Append("  supplier =@supplier  ,   ");
            sqlCommand.Append("  shortname =@shortname  ,   ");
            sqlCommand.Append("  BANK   =@BANK,   ");
            sqlCommand.Append("  CrCard =@CrCard  ,   ");
            sqlCommand.Append("  ");
            sqlCommand.Append("  term   =@term,   ");
            sqlCommand.Append("  mobileno =@mobileno  ,   ");
            sqlCommand.Append("  pan   =@pan,   ");
            sqlCommand.Append("  dda   =@dda,   ");
            sqlCommand.Append("  ncda  =@ncda ,   ");
            sqlCommand.Append("     ");
            sqlCommand.Append("  email   =@email,   ");
            sqlCommand.Append("  email1  =@email1 ,   ");
            sqlCommand.Append("  mobile1 =@mobile1  ,   ");
            sqlCommand.Append("  sect_code1 =@sect_code1   ");
            sqlCommand.Append("     ");
            sqlCommand.Append(" where    ");
            // When no row has the given code, the update touches zero rows, raises no error, and
            // the transaction still commits.
            sqlCommand.Append("  AC_CODE=@AC_CODE   ");
            sqlCommand.Append("     ");
            sqlCommand.Append("  commit transaction       ");
            sqlCommand.Append("  end try        ");
            sqlCommand.Append("   begin catch        ");
            sqlCommand.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sqlCommand.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            sqlCommand.Append("      raiserror(@err_msg,16,1)       ");
            sqlCommand.Append("          ");
            sqlCommand.Append("   rollback transaction       ");
            sqlCommand.Append("          ");
            sqlCommand.Append("  end catch       ");
            sqlCommand.Append(" END    ");
            sqlCommand.Append("  ");
            sqlCommand.Append("    ");
            // Uses the same create-then-log pattern as AcCodeInsert, with its own route string.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_AcCodeUpdate", 1, "Success", "api/AccodeAll/Update", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                SharedModify.PostModifyLog("sp_AcCodeUpdate", 0, error.Message, "api/AccodeAll/Update", 464);
            }
        }
        /// <summary>
        /// Creates sp_AcCodeDelete, which removes the AC_CODE row with the given key inside a
        /// transaction. A key that matches nothing deletes zero rows and commits without an error.
        /// A delete the database refuses, for example because another table still references the
        /// row, is re-raised and rolled back.
        /// </summary>
        public void AcCodeDelete()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" create procedure sp_AcCodeDelete   ");
            sqlCommand.Append(" (@AC_CODE int)   ");
            sqlCommand.Append(" as   ");
            sqlCommand.Append(" begin    ");
            sqlCommand.Append("    begin try        ");
            sqlCommand.Append("     begin transaction        ");
            sqlCommand.Append(" delete from AC_CODE    ");
            sqlCommand.Append(" where    ");
            sqlCommand.Append(" AC_CODE=@AC_CODE   ");
            sqlCommand.Append("    ");
            sqlCommand.Append("  commit transaction       ");
            sqlCommand.Append("  end try        ");
            sqlCommand.Append("   begin catch        ");
            sqlCommand.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sqlCommand.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            sqlCommand.Append("      raiserror(@err_msg,16,1)       ");
            sqlCommand.Append("          ");
            sqlCommand.Append("   rollback transaction       ");
            sqlCommand.Append("          ");
            sqlCommand.Append("  end catch       ");
            sqlCommand.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_AcCodeDelete", 1, "Success", "api/AccodeAll/Delete", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                SharedModify.PostModifyLog("sp_AcCodeDelete", 0, error.Message, "api/AccodeAll/Delete", 464);
            }
        }

        public void GetCategory()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" create  procedure sp_GetCategory @search varchar(15)   ");
            sqlCommand.Append(" as   ");
            sqlCommand.Append(" begin   ");
            // Example: @search 'ab' builds the pattern '%ab%', which matches 'Cabin' as well as
            // 'ab'. An empty string gives '%%' and returns every row with a non-NULL category,
            // while a NULL search makes the whole pattern NULL under the default setting and
            // returns no rows. Because @search is varchar(15), longer input is cut to 15
            // characters before the match, and any % or _ it contains acts as a wildcard.
            sqlCommand.Append(" select * from category where category like '%'+@search+'%'  order by sn   ");
            sqlCommand.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_GetCategory", 1, "Success", "api/CategoryGet", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                SharedModify.PostModifyLog("sp_GetCategory", 0, error.Message, "api/CategoryGet", 464);
            }
        }
        public void AcCodeSelectByItem()
        {
            StringBuilder sqlCommand = new StringBuilder();
            // No begin/end surrounds the body, so the procedure body is everything up to the end
            // of the batch, and any text appended after the select would become part of the
            // procedure.
            sqlCommand.Append("  create procedure sp_ac_codeSelectbyItem(   ");
            sqlCommand.Append("  @item varchar(8)   ");
            sqlCommand.Append("  )   ");
            sqlCommand.Append("  as   ");
            // @item is varchar(8), so a longer key is cut to its first eight characters before the
            // comparison and may then match a different item.
            sqlCommand.Append("  select value from config where item=@item   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_ac_codeSelectbyItem", 1, "Success", "api/AccodeSelectbyitem", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                SharedModify.PostModifyLog("sp_ac_codeSelectbyItem", 0, error.Message, "api/AccodeSelectbyitem", 464);
            }
        }
        /// <summary>
        /// Creates sp_ac_code_SelectGroupCode, which lists every sb_code row with the ac_type and
        /// particular of its gr_code row. The gr_code particular is renamed groupname so that it
        /// does not clash with the sb_code particular returned by a.*.
        /// </summary>
        public void AccodeSelectbygroupCode()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("  create procedure sp_ac_code_SelectGroupCode   ");
            sqlCommand.Append("  as   ");
            sqlCommand.Append("     ");
            // The left join keeps sub-codes whose gr_code has no match; for those rows ac_type and
            // groupname come back NULL.
            sqlCommand.Append("  SELECT b.ac_type, a.*, b.particular as groupname FROM sb_CODE a left join gr_code b on a.gr_code=b.gr_code    ");
            // An ascending sort in SQL Server puts NULLs first, so unmatched sub-codes lead the
            // list. The remaining rows are grouped by ac_type, then ordered by group serial, then
            // sub-code serial, and finally by sb_code as a tie breaker.
            sqlCommand.Append("  order by b.ac_type, b.serial, a.serial, a.sb_code    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_ac_code_SelectGroupCode", 1, "Success", "api/AccodeSelectbygroupCode", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                SharedModify.PostModifyLog("sp_ac_code_SelectGroupCode", 0, error.Message, "api/AccodeSelectbygroupCode", 464);
            }
        }
        /// <summary>
        /// Creates sp_ac_codeSelectSector, which takes no parameters and returns rows of the sector
        /// table.
        /// </summary>
        public void AccodeSelectSelector()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("  create procedure sp_ac_codeSelectSector   ");
            sqlCommand.Append("  as   ");
            sqlCommand.Append("     ");
            // The pattern '%%' matches any non-NULL text, including an empty string, so the filter
            // drops only rows whose sector is NULL.
            sqlCommand.Append("  select * from sector where sector like '%%'   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_ac_codeSelectSector", 1, "Success", "api/AccodeSelectSelector", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                SharedModify.PostModifyLog("sp_ac_codeSelectSector", 0, error.Message, "api/AccodeSelectSelector", 464);
            }
        }
        /// <summary>
        /// Creates sp_ac_codeSelectDepreciation_Maintainance, which returns the AC_CODE rows under
        /// one sb_code that belong to firm 0 or to the requested firm. Each row carries the
        /// particular of that sb_code as SbDept.
        /// </summary>
        public void AccodeSelectDepreciationAndMaintenance()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("  create procedure sp_ac_codeSelectDepreciation_Maintainance   ");
            sqlCommand.Append("  (@sb_code int, @firm int)   ");
            sqlCommand.Append("  as   ");
            sqlCommand.Append("   select a.*,b.particular as SbDept from ac_code a left join sb_code b on a.sb_code=b.sb_code    ");
            // Example: @sb_code 12 and @firm 3 return rows with sb_code 12 and FIRM 0 or 3, but
            // not FIRM 5 or a NULL FIRM. Because the filter is on a.sb_code, SbDept comes back
            // NULL only when sb_code 12 has no row of its own in the sb_code table.
            sqlCommand.Append("  WHERE a.sb_code=@sb_code and (a.FIRM=0 OR a.FIRM=@firm)    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_ac_codeSelectDepreciation_Maintainance", 1, "Success", "api/AccodeSelectDepreciationAndMaintenance", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                SharedModify.PostModifyLog("sp_ac_codeSelectDepreciation_Maintainance", 0, error.Message, "api/AccodeSelectDepreciationAndMaintenance", 464);
            }
        }
        public void AcCodeInsertUpdate()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("  create procedure [dbo].[sp_accodeInsertUpdate]    ");
            // Every parameter is varchar(max), so values arrive as strings and are converted to
            // column types only when they are stored. A string that does not convert, such as
            // 'abc' for a numeric column, fails the statement and goes to the catch block.
            sqlCommand.Append("  @mode varchar(max) , @ac_code varchar(max), @ref_code varchar(max), @sb_code varchar(max), @firm varchar(max),    ");
            sqlCommand.Append("  @particular varchar(max), @c_person varchar(max), @reg_no varchar(max), @address varchar(max), @telephone varchar(max),    ");
            sqlCommand.Append("  @cr_limit varchar(max), @sect_code varchar(max), @locked varchar(max), @withheld varchar(max),    ");
            sqlCommand.Append("  @fixed varchar(max), @boss varchar(max), @cr_days varchar(max), @tds_code varchar(max),    ");
            sqlCommand.Append("  @serial varchar(max), @inactive varchar(max),    ");
            sqlCommand.Append("  @tds varchar(max), @disc varchar(max), @bank_code varchar(max), @bank varchar(max),    ");
            sqlCommand.Append("  @paymode varchar(max), @category varchar(max), @supplier varchar(max), @shortname varchar(max),    ");
            sqlCommand.Append("  @CrCard varchar(max), @term varchar(max), @mobileno  varchar(max), @subledger varchar(max)    ");
            // As with sp_ac_codeSelectbyItem, no begin/end follows "as", so the body runs to the
            // end of the batch, which finishes with the catch block.
            sqlCommand.Append("  as    ");
            sqlCommand.Append("    begin try        ");
            sqlCommand.Append("     begin transaction        ");
            // Five flags are normalized before use: a value equal to 'True' becomes '1', and
            // anything else, including 'False', '1' and NULL, becomes '0'. Other flag-like
            // parameters, such as @CrCard, @supplier and @bank, are stored as passed.
            sqlCommand.Append("  set @term = case when @term='True' then '1' else '0' end;    ");
            sqlCommand.Append("  set @locked = case when @locked='True' then '1' else '0' end;    ");
            sqlCommand.Append("  set @withheld = case when @withheld='True' then '1' else '0' end;    ");
            sqlCommand.Append("  set @fixed = case when @fixed='True' then '1' else '0' end;    ");
            sqlCommand.Append("  set @boss = case when @boss='True' then '1' else '0' end;    ");
            // In Insert mode the caller supplies @ac_code, unlike sp_AcCodeInsert, which computes
            // it. This branch returns no result set.
            sqlCommand.Append("  if @mode='Insert'    ");
            sqlCommand.Append("  begin    ");
            sqlCommand.Append("   ");
            sqlCommand.Append("   insert into ac_code (ac_code, ref_code, sb_code, firm, particular, c_person, reg_no, address, telephone,    ");
            sqlCommand.Append("   cr_limit, sect_code, locked, withheld, fixed, boss, cr_days, tds_code, serial, inactive,    ");
            sqlCommand.Append("   tds, disc, bank_code, bank, paymode, category, supplier, shortname,  CrCard, term, mobileno, subledger  )    ");
            sqlCommand.Append("   values  (@ac_code, @ref_code, @sb_code, @firm, @particular, @c_person, @reg_no, @address, @telephone,    ");
            sqlCommand.Append("   @cr_limit, @sect_code, @locked, @withheld, @fixed, @boss, @cr_days, @tds_code, @serial, @inactive,    ");
            sqlCommand.Append("   @tds, @disc, @bank_code, @bank, @paymode, @category, @supplier, @shortname, @CrCard, @term, @mobileno, @subledger  )    ");
            sqlCommand.Append("   ");
            sqlCommand.Append("  end    ");
            // Edit mode overwrites the listed columns of the row whose key is @ac_code. It then
            // returns @ac_code as a one-row result named ac_code, even when no row matched.
            sqlCommand.Append("  if @mode='Edit'    ");
            sqlCommand.Append("  begin    ");
            sqlCommand.Append("   update ac_code set ref_code=@ref_code, sb_code=@sb_code,    ");
            sqlCommand.Append("   firm=@firm, particular=@particular, c_person=@c_person, reg_no=@reg_no, [address]=@address,    ");
            sqlCommand.Append("   telephone=@telephone,    ");
            sqlCommand.Append("   cr_limit=@cr_limit, sect_code=@sect_code, locked=@locked, withheld=@withheld,    ");
            sqlCommand.Append("   fixed=@fixed, boss=@boss, cr_days=@cr_days, tds_code=@tds_code, serial=@serial, inactive=@inactive,    ");
            sqlCommand.Append("   tds=@tds, disc=@disc, bank_code=@bank_code, bank=@bank, paymode=@paymode,    ");
            sqlCommand.Append("   category=@category, supplier=@supplier, shortname=@shortname,  CrCard=@CrCard, term=@term,    ");
            sqlCommand.Append("   mobileno=@mobileno, subledger=@subledger    ");
            sqlCommand.Append("   where ac_code=@ac_code    ");
            sqlCommand.Append("   select @ac_code as ac_code    ");
            sqlCommand.Append("  end    ");
            // A @mode other than 'Insert' or 'Edit' skips both branches and reaches this commit
            // without having changed anything.
            sqlCommand.Append("  commit transaction       ");
            sqlCommand.Append("  end try        ");
            sqlCommand.Append("   begin catch        ");
            sqlCommand.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sqlCommand.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            sqlCommand.Append("      raiserror(@err_msg,16,1)       ");
            sqlCommand.Append("          ");
            sqlCommand.Append("   rollback transaction       ");
            sqlCommand.Append("          ");
            sqlCommand.Append("  end catch       ");
            // Follows the same create-then-log pattern as the other methods, passing its own route
            // string and 464 to PostModifyLog.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_accodeInsertUpdate", 1, "Success", "api/Accode/Update", 464);
            }
            catch (Exception error)
            {
                Console.Write("Error info:" + error.Message);
                SharedModify.PostModifyLog("sp_accodeInsertUpdate", 0, error.Message, "api/Accode/Update", 464);
            }
        }
    }
}
