/*
 * Installs the database side of outpatient billing: a per-user staging table, tmpopdrec, and
 * stored procedures that stage bill lines, total them, post them into opdbill, opdrec, panelrec,
 * testreq and Receipt, print a bill and record change handed back. Each public method builds one
 * T-SQL script in a StringBuilder and sends it through DapperHelper.ExecuteSqlStatement. Errors
 * from that call are caught and written to the console rather than thrown to the caller. DropProc
 * removes the table and the procedures first, because a CREATE fails when an object of that name
 * already exists. CreateTable and the procedure methods then rebuild them, and each procedure
 * method also reports its outcome through SharedModify.PostModifyLog. sp_OpdbillAllInsert calls
 * seven of the other procedures, so all of them must exist before it is executed.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using static System.Net.Mime.MediaTypeNames;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>
    /// Holds no fields, so every method is independent and an instance carries no state between
    /// calls. Only the order of calls matters: DropProc, then CreateTable and the procedure
    /// methods. The procedures can be created in any order, because SQL Server resolves names in a
    /// procedure body when the procedure runs.
    /// </summary>
    public class OpdBillingModify
    {

        /// <summary>
        /// Drops the staging table and then each procedure by name. Each drop is sent as its own
        /// batch inside its own try/catch, so a failed drop is written to the console and the
        /// remaining drops still run. Nothing is logged through SharedModify here, so a failure
        /// leaves a trace only on the console.
        /// </summary>
        public void DropProc()
        {
            // A single builder is reused for every statement below. Each block clears it first,
            // otherwise the next script would be appended to the previous one and sent again.
            StringBuilder sql = new StringBuilder();
            // INFORMATION_SCHEMA.TABLES lists tables from every schema, so the check matches
            // tmpopdrec in any schema, while the unqualified drop acts on the caller's default
            // schema. Dropping the table also discards every user's staged, unposted bill lines.
            sql.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES ");
            sql.Append("  WHERE TABLE_NAME = 'tmpopdrec')");
            sql.Append(" drop table  tmpopdrec ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Without this Clear, the procedure drop would be sent together with the table drop
            // that has already run.
            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            // LIKE with % on both sides is true when any procedure name merely contains the text.
            // The underscore is also a single-character wildcard in LIKE, so the check is looser
            // than an exact name test. The drop on the next lines names the procedure exactly.
            sql.Append(" where (name like '%sp_Receipt_Insert%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            // The unqualified name resolves against the caller's default schema. The guard on the
            // lines above looks at sys.procedures across every schema.
            sql.Append(" drop proc sp_Receipt_Insert  ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_opdbill_infoInsert%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_opdbill_infoInsert  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_tmpOpdRecSelect%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_tmpOpdRecSelect  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            // The procedure that TmpopdrecDelete creates is spelled sp_tmpopdrecDelete. Whether
            // this pattern and drop match it depends on the database collation's case rules.
            sql.Append(" where (name like '%sp_tmpOpdRecDelete%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_tmpOpdRecDelete  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_tmpOpdRecInsert%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_tmpOpdRecInsert  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_tmpOpdRecUpdate%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_tmpOpdRecUpdate  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            // This pattern also matches sp_Opdbill_InsertNew. If only that procedure exists, the
            // guard is true and the drop of sp_Opdbill_Insert raises an error, which the catch
            // below writes to the console.
            sql.Append(" where (name like '%sp_Opdbill_Insert%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_Opdbill_Insert  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_Opdbill_InsertNew%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_Opdbill_InsertNew  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_tMPopdRECSum%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_tMPopdRECSum  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_tmpOpdRecDeleteById%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_tmpOpdRecDeleteById  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_tmpOpdRecDeleteByUserid%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_tmpOpdRecDeleteByUserid  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            // sp_OPDRecPostAuto, sp_PanelRecPostAuto and sp_TestReqPostAuto are called by
            // sp_OpdbillAllInsert. SQL Server lets a called procedure be dropped without dropping
            // its caller, so the order of these drops does not matter.
            sql.Append(" where (name like '%sp_OPDRecPostAuto%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_OPDRecPostAuto  ");
            sql.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_PanelRecPostAuto%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_PanelRecPostAuto  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_TestReqPostAuto%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_TestReqPostAuto  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            // Dropping the wrapper does not drop the procedures it calls; each of those has its
            // own block in this method.
            sql.Append(" where (name like '%sp_OpdbillAllInsert%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_OpdbillAllInsert  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_OPDBillPrintById%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_OPDBillPrintById  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_ChangeInsert%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_ChangeInsert  ");
            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the staging table that holds one user's pending bill lines until
        /// sp_OpdbillAllInsert posts them. The table has no primary key and no identity column, so
        /// sn values come from sp_tmpOpdRecInsert. The CREATE fails if tmpopdrec already exists, so
        /// DropProc has to run first. Such a failure reaches only the console, since this method
        /// does not call PostModifyLog.
        /// </summary>
        public void CreateTable()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" create table tmpopdrec( ");
            // SN and DDATE are the only NOT NULL columns, so every insert must supply both.
            // sp_tmpOpdRecInsert always does, using its computed @max_sn and the caller's @ddate.
            // Every other column may be left null.
            sql.Append(" SN   int NOT NULL, HOSPID   int ,  DDATE   datetime NOT NULL , INV_NO1   varchar(9) , SERVID   int ,  grpid  int,  disc_code int , ");
            sql.Append(" plid int,   servname varchar(50),   QTY   int ,  RATE   numeric(19, 2) ,  DISC   numeric(19, 2) ,  amount numeric(19,2),  VAT numeric(19, 2) , ");
            // PANEL marks a line that is a panel of services rather than a single service.
            // sp_PanelRecPostAuto and sp_TestReqPostAuto branch on this flag together with [type]
            // and userid.
            sql.Append(" INV_NO   varchar(11) ,  DONE   bit ,  roomno varchar(20),   PANEL   bit ,  hospid1   int ,  firm   int ,  finish_date datetime , ");
            sql.Append(" finish_time   varchar(15) ,  formatted   bit ,  lines   int ,  DISC2   numeric(12, 2) ,  disc_amt   numeric(12, 2) ,  net numeric(12, 2), ");
            // [type] is bracketed in the column list. The posting procedures treat only rows whose
            // type equals the empty string as postable panels or tests. A null type fails that
            // comparison, so such a row is skipped.
            sql.Append(" vatamt   numeric(16, 2) ,  dueamt   numeric(16, 2) ,  paid   numeric(16, 2) ,  process   numeric(16, 2) ,  [type] varchar(5),  ");
            sql.Append(" serial int,   r_no   varchar(11) ,  rdate   datetime ,  duepaid   numeric(12, 2) ,  due   varchar(3) ,  sample_collected   bit , ");
            sql.Append(" sample_date   datetime , sample_userid   int , cost   numeric(12, 2) ,  xchange   numeric(12, 2) ,  testnote   varchar(800) , ");
            sql.Append(" refund   bit ,  sample_no   varchar(20) ,  report_datetime   datetime ,  result_id   int ,  verified_id   int ,  report_userid   int , ");
            sql.Append(" resulted   bit ,  verified   bit ,  reported   bit ,  pathologist_id   int ,  technician_id   int ,  assistant_id   int , ");
            // userid separates each user's staged lines. Select, sum, delete-by-user and posting
            // all filter on it. sp_tmpOpdRecUpdate and sp_tmpOpdRecDeleteById act on sn alone.
            sql.Append(" userid int ");
            sql.Append(" ) ");
            sql.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_Receipt_Insert, a single-row insert into Receipt with no transaction of its
        /// own. When called from sp_OpdbillAllInsert, it runs inside that procedure's transaction.
        /// Its parameters are bound by position from that caller, so their order here must stay in
        /// step with the call there.
        /// </summary>
        public void ReceiptInsert()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("  ");
            sql.Append(" CREATE procedure sp_Receipt_Insert( ");
            sql.Append(" @ddate datetime, @R_no varchar(11), @Inv_no varchar(11), @Fy varchar(1), @BIlltime varchar(15), @Due varchar(3), @Remarks varchar(50), @Hospid int,  ");
            sql.Append(" @nUser int , @firm int, @Amount numeric(18,2), @canceled bit , @PostLedger bit ,  @ipdno int, @ipd bit, @SerialNo int, ");
            sql.Append("  @refund bit, @rebate numeric(12,2) ");
            sql.Append("  ");
            sql.Append(" ) ");
            sql.Append(" as ");
            sql.Append(" begin  ");
            // [User] needs brackets because USER is a reserved keyword in T-SQL. It receives
            // @nUser, the caller's user id.
            sql.Append("       Insert Into Receipt (ddate, R_no, Inv_no, Fy, BIlltime, Due, Remarks, Hospid, [User], firm, Amount, Canceled, PostLedger, ipdno, ipd, SerialNo,  ");
            sql.Append(" \t  refund,rebate) ");
            sql.Append("       Values (@ddate, @R_no, @Inv_no, @Fy, @BIlltime, @Due, @Remarks, @Hospid, @nUser, @firm, @Amount, @canceled, @PostLedger, @ipdno, @ipd, @SerialNo, ");
            sql.Append(" \t   @refund, @rebate ) ");
            sql.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                // Success is logged only after ExecuteSqlStatement returns. The second argument is
                // 1 here and 0 in the catch. The trailing 102 is passed on as it stands.
                SharedModify.PostModifyLog("sp_Receipt_Insert", 1, "Success", "api/receiptInsert", 102);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // The database's error text, such as the "already exists" message when DropProc
                // has not run, is stored as the log message.
                SharedModify.PostModifyLog("sp_Receipt_Insert", 0, ex.Message, "api/receiptInsert", 102);
            }
        }

        /// <summary>
        /// Creates sp_opdbill_infoInsert, which adds one row of print state per invoice to
        /// opdbill_info. sp_OpdbillAllInsert calls it with print_count 0 and ORIGINAL_PENDING 1.
        /// sp_OPDBillPrintById reads print_count back through a left join and shows 0 when no row
        /// exists.
        /// </summary>
        public void OpdbillInfoInsert()
        {
            StringBuilder sql = new StringBuilder();
            // The string is an interpolated verbatim literal with no placeholders. Any brace later
            // added to the SQL must be doubled, otherwise it becomes an interpolation hole.
            sql.Append($@"  create procedure  sp_opdbill_infoInsert @inv_no varchar(11), @print_count int, @ORIGINAL_PENDING bit   
                            as    
                            insert into opdbill_info (inv_no, print_count, ORIGINAL_PENDING) values (@inv_no, @print_count, @ORIGINAL_PENDING)    "); 
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_opdbill_infoInsert", 1, "Success", "  ");
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_opdbill_infoInsert", 0, ex.Message, "  ");
            }
        }

        /// <summary>
        /// Creates sp_tmpOpdRecSelect, which returns one user's staged lines in sn order with two
        /// computed columns. The rest of the row comes from select *, so the column set follows
        /// tmpopdrec's definition.
        /// </summary>
        public void TmpOpdRecSelect()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("  ");

            sql.Append(" create procedure sp_tmpOpdRecSelect @userid int ");

            sql.Append("  ");

            sql.Append(" as ");

            // Tax is ((qty*rate) - disc_amt) * vat / 100, and NetAmt is that taxable base plus
            // Tax. For qty 2, rate 150, disc_amt 30 and vat 13, the base is 270, Tax is 35.10 and
            // NetAmt is 305.10. A null in any of these columns makes both results null.
            sql.Append(" select *, ( (qty*rate) -disc_amt)*vat/100 as Tax, (qty*rate)-disc_amt+(((qty*rate)-disc_amt)*vat/100 ) as NetAmt ");

            // NOLOCK reads without shared locks, so the result can include rows from transactions
            // that have not yet committed or that later roll back.
            sql.Append("  from tmpopdrec  with (nolock) ");

            sql.Append("  where userid=@userid ");

            sql.Append("  order by sn ");

            sql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_tmpOpdRecSelect", 1, "Success", "api/getTempOpdRecByUserid");
            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tmpOpdRecSelect", 0, ex.Message, "api/getTempOpdRecByUserid");
            }




        }

        /// <summary>
        /// Creates sp_tmpopdrecDelete, which removes every staged line for one user with a plain
        /// delete and no transaction of its own. sp_OpdbillAllInsert calls it after the posting
        /// steps, so the user's staging area is empty only once the bill has been written.
        /// </summary>
        public void TmpopdrecDelete()
        {
            StringBuilder sql = new StringBuilder();

            // The lowercase spelling is the exact name that sp_OpdbillAllInsert executes, so
            // renaming it here requires the same change in that script.
            sql.Append(" CREATE procedure sp_tmpopdrecDelete @userid int ");

            sql.Append(" as ");

            sql.Append(" delete from tmpopdrec where userid=@userid ");

            sql.Append("  ");

            sql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_tmpopdrecDelete", 1, "Success", "api/tempOpdRecInsert/DeleteAll/{userid}");
            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tmpopdrecDelete", 0, ex.Message, "api/tempOpdRecInsert/DeleteAll/{userid}");
            }
        }


        /// <summary>
        /// Creates sp_tmpOpdRecInsert, which adds one staged line for a user and assigns its sn.
        /// The sn is computed inside a transaction so that concurrent inserts do not share a
        /// number.
        /// </summary>
        public void TmpOpdRecInsert()
        {
            StringBuilder sql = new StringBuilder();
            
            sql.Append(" create procedure sp_tmpOpdRecInsert  (@sn int ,@servid int, @grpid int, @disc_code int, @plid int, @servname varchar(50) , @qty int, @rate numeric(19, 2) , @disc numeric(19, 2), ");

            sql.Append(" @amount numeric(19, 2), @disc_amt numeric(12, 2), @net numeric(12, 2), @panel bit, @formatted bit, @lines int, @dueamt numeric(16, 2) , ");

            sql.Append(" @process numeric(16, 2) , @type varchar(5) , @serial int , @vatamt numeric(16, 2) , @vat numeric(19, 2) , @cost numeric(12, 2), @ddate datetime, ");

            sql.Append(" @done bit, @roomno varchar(20) , @userid  int    )    as ");

            sql.Append(" begin ");

            sql.Append(" begin try ");

            // The transaction keeps the locks taken by the max read until commit, so the read and
            // the insert act as one step.
            sql.Append(" begin transaction ");

            // @max_sn is the highest sn in the whole table plus one, across all users, not per
            // user. With existing rows 3 and 7, the new row gets 8. UPDLOCK with HOLDLOCK holds
            // the read range until the transaction ends, so a second caller waits instead of
            // reading the same maximum.
            sql.Append(" declare @max_sn int  select @max_sn =max(sn)+1 from tmpopdrec with (updlock, holdlock) ");

            // On an empty table max returns null, and isnull turns the first row's sn into 1.
            sql.Append(" set @max_sn=isnull(@max_sn,1) ");

            // The column list leaves hospid, INV_NO and the lab and sample columns null. Those are
            // filled only when lines are posted into opdrec.
            sql.Append(" insert into tmpopdrec(  sn, servid, grpid, disc_code, plid, servname, qty, rate, disc, amount, disc_amt, net, panel, ");

            sql.Append(" formatted, lines, dueamt, process,   [type], serial, vatamt, vat, cost, done, roomno, userid ,ddate   )    values ");

            sql.Append(" (  @max_sn, @servid, @grpid, @disc_code, @plid, @servname, @qty, @rate, @disc, @amount, @disc_amt, @net, @panel, @formatted, @lines, @dueamt, @process, ");

            sql.Append(" @type,   @serial, @vatamt, @vat, @cost, @done, @roomno, @userid   ,@ddate  ) ");

            sql.Append(" commit transaction ");

            sql.Append(" end try ");

            sql.Append(" begin catch ");

            sql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");

            sql.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , ");

            sql.Append(" @errstate = ERROR_STATE() ");

            // RAISERROR at severity 16 inside a CATCH block does not end the block, so the
            // rollback on the next line still runs. The caller receives the original message text
            // under a new error number.
            sql.Append(" raiserror(@err_msg,16,1) ");

            sql.Append(" rollback transaction ");

            sql.Append(" end catch    end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_tmpOpdRecInsert", 1, "Success", "api/tempOpdRecInsert");
            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tmpOpdRecInsert", 0, ex.Message, "api/tempOpdRecInsert");
            }

        }

        /// <summary>
        /// Creates sp_tmpOpdRecUpdate, which rewrites the staged line whose sn matches. All listed
        /// columns are overwritten, including userid, so a caller must pass every value, not only
        /// the changed ones.
        /// </summary>
        public void TmpOpdRecUpdate()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("  ");

            sql.Append(" create procedure  sp_tmpOpdRecUpdate( ");
            sql.Append(" @sn int, @servid int, @grpid int, @disc_code int, @plid int, @servname varchar(50) , @qty int, @rate numeric(19, 2) , @disc numeric(19, 2), ");

            sql.Append("  @amount numeric(19, 2), @disc_amt numeric(12, 2), @net numeric(12, 2), @panel bit, @formatted bit, @lines int, @dueamt numeric(16, 2) , ");

            sql.Append(" @process numeric(16, 2) , @type varchar(5) , @serial int , @vatamt numeric(16, 2) , @vat numeric(19, 2) , @cost numeric(12, 2),@ddate datetime,   ");

            sql.Append(" @done bit, @roomno varchar(20) , @userid  int ");

            sql.Append("  ");

            sql.Append(" ) ");

            sql.Append(" as ");

            sql.Append(" begin  ");

            sql.Append("  ");

            sql.Append("  \tbegin try  ");

            sql.Append(" \t\t\tbegin transaction  ");

            sql.Append("  ");

            // The update is inside its own transaction and try/catch. An error is re-raised after
            // rollback in the same way as in sp_tmpOpdRecInsert.
            sql.Append(" update tmpopdrec  ");

            sql.Append(" set  ");

            sql.Append(" servid=@servid, grpid=@grpid, disc_code=@disc_code, plid=@plid, servname=@servname, qty=@qty, rate=@rate, disc=@disc, ");

            sql.Append(" amount=@amount, disc_amt=@disc_amt, net=@net, panel=@panel, formatted=@formatted, lines=@lines, dueamt=@dueamt, process=@process, ");

            sql.Append(" [type]=@type, serial=@serial, vatamt=@vatamt, vat=@vat, cost=@cost, done=@done, roomno=@roomno, userid=@userid  ");

            // The row is found by sn alone, without a userid check. When no row has that sn,
            // nothing changes and no error is raised.
            sql.Append(" where sn=@sn  ");

            sql.Append(" \t\t  commit transaction ");

            sql.Append(" \t end try  ");

            sql.Append(" \tbegin catch  ");

            sql.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");

            sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");

            sql.Append("  ");

            sql.Append("     raiserror(@err_msg,16,1) ");

            sql.Append(" \t\trollback transaction ");

            sql.Append(" \t ");

            sql.Append(" \t\t\tend catch ");

            sql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_tmpOpdRecUpdate", 1, "Success", "api/tempOpdRecInsert/Update");
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tmpOpdRecUpdate", 0, ex.Message, "api/tempOpdRecInsert/Update");
            }



        }

        /// <summary>
        /// Creates sp_Opdbill_Insert, which writes the header row of one outpatient bill into
        /// opdbill. It has no transaction of its own, so inside sp_OpdbillAllInsert it commits or
        /// rolls back with the rest of the posting.
        /// </summary>
        public void OpdbillInsert()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("  ");
            sql.Append(" CREATE procedure sp_Opdbill_Insert( ");

            // sp_OpdbillAllInsert passes its arguments by position, so adding, removing or
            // reordering a parameter here requires the same change in that call.
            sql.Append(" @ddate datetime, @Hospid int, @IPDNO int , @Ac_code int , @Refid int, @Firm int , @Userid int, @Amount numeric(19,2) , @Discount numeric(19,2), ");

            sql.Append(" @Vat numeric(19,2), @Paid numeric(19,2), @Advance numeric(19,2), @Tender numeric(19,2), @Due numeric(19,2) , @Ageday float,    ");

            sql.Append(" @Member bit, @Posted bit, @BillTime varchar(15), @BillMode varchar(10), @P_Type varchar(10), @Remarks varchar(100), @Contact varchar(100), ");

            sql.Append(" @Inv_no varchar(11), @Fy varchar(1) , @Canceled bit, @PostLedger bit, @IPD bit, @bedno varchar(15),  ");

            sql.Append(" @labno varchar(20), @grpid int , @scheme int, @clinical varchar(100), @er bit, @collection_date datetime, @report_date datetime, @technician int , ");

            sql.Append(" @pathologist int, @appointment_id varchar(11), @RegType varchar(11), @MartialStatus varchar(7), @Occupation varchar(25), @reg bit , @email varchar(50),  ");

            sql.Append(" @consid int, @FOREIGNER bit,@appby varchar(30), @telno varchar(30), @reqby varchar(30), @organization varchar(50),   @dpid int, @xchange numeric(12,2), ");

            sql.Append(" @foreign_currenty varchar(3) ,@foreign_amount numeric(12,2),@foreign_discount numeric(12,2) ,@foreign_vat numeric(12,2), ");

            sql.Append(" @barcode char(12), @prev_inv_no varchar(11) , @refund bit, @service_type_id int , @freehealth_id int, @salestype char(2), ");

            sql.Append(" @roundoff numeric(12,2),@dailynumber int, @pf varchar(50), @speciality varchar(50),  @patienttype varchar(50), @mrlocation varchar(50), @patient_category varchar(50),  ");

            sql.Append(" @Insurance bit, @night bit , @patient_type varchar(20), @claim_code int, @branch_center varchar(20), @return_id int, @ssf bit, @ssf_scheme_id int, ");

            sql.Append(" @ssf_pc numeric(12,2), @insurance_amount numeric(12,2)  ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("  ) ");

            sql.Append("  as ");

            sql.Append("  ");

            // [User] is bracketed because USER is reserved in T-SQL. It receives @Userid.
            sql.Append("  Insert Into opdbill ( ddate, Hospid, IPDNO, Ac_code, Refid, Firm, [User], Amount, Discount, Vat, Paid, Advance, Tender, Due, Ageday,    ");

            sql.Append("       Member, Posted, BillTime, BillMode, P_Type, Remarks, Contact, Inv_no, Fy, canceled, PostLedger, IPD, bedno, labno, grpid, scheme , clinical,  ");

            sql.Append("       er, collection_date, report_date, technician, pathologist, appointment_id, RegType, MartialStatus, Occupation,  ");

            sql.Append("        reg, email, consid, FOREIGNER, appby, telno, reqby, organization, dpid, xchange, foreign_currenty,  ");

            sql.Append("        foreign_amount, foreign_discount, foreign_vat, barcode, prev_inv_no, refund, service_type_id, freehealth_id, salestype, roundoff , dailynumber , ");

            sql.Append(" \t    pf, speciality, patienttype, mrlocation, patient_category, insurance, night, patient_type, claim_code, branch_center, return_id, ssf, ssf_scheme_id, ");

            // print_count is not a parameter and is written as the literal 0 at the end of the
            // values list.
            sql.Append(" \t\t ssf_pc, insurance_amount ,print_count)   ");

            sql.Append("  ");

            sql.Append("       Values ( @ddate, @Hospid, @IPDNO, @Ac_code, @Refid, @Firm, @Userid, @Amount, @Discount, @Vat, @Paid, @Advance, @Tender, @Due, @Ageday,    ");

            sql.Append("       @Member, @Posted, @BillTime, @BillMode, @P_Type, @Remarks, @Contact, @Inv_no, @Fy, @Canceled, @PostLedger, @IPD, @bedno,  ");

            sql.Append("       @labno, @grpid, @scheme, @clinical, @er, @collection_date, @report_date, @technician, @pathologist, @appointment_id,  ");

            sql.Append("       @RegType, @MartialStatus, @Occupation, @reg, @email, @consid, @FOREIGNER, @appby, @telno, @reqby, @organization,  ");

            sql.Append("       @dpid, @xchange, @foreign_currenty,@foreign_amount,@foreign_discount, @foreign_vat, ");

            sql.Append(" \t     @barcode, @prev_inv_no, @refund, @service_type_id, @freehealth_id, @salestype, @roundoff, @dailynumber, @pf, ");

            sql.Append(" \t   @speciality,   @patienttype, @mrlocation, @patient_category, @Insurance, @night, @patient_type, @claim_code, @branch_center, @return_id , @ssf, ");

            // insurance_amount is computed as @amount * @ssf_pc / 100, from the bill amount and
            // the SSF percentage. With amount 1000 and ssf_pc 20 it stores 200. A null @ssf_pc
            // stores null.
            sql.Append(" \t    @ssf_scheme_id, @ssf_pc, (@amount*@ssf_pc)/100 ,0 )   ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_Opdbill_Insert", 1, "Success", "api/opdBillInsert");

            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_Opdbill_Insert", 0, ex.Message, "api/opdBillInsert");
            }

        }

        /// <summary>
        /// Creates sp_Opdbill_InsertNew, which inserts the same opdbill row as sp_Opdbill_Insert
        /// plus two icdcode columns. Unlike that procedure, it wraps the insert in its own
        /// transaction. The sp_OpdbillAllInsert wrapper calls sp_Opdbill_Insert, not this one.
        /// </summary>
        public void OpdBillInsertNew()
        {
            StringBuilder sql = new StringBuilder();
            // The interpolated literal has no placeholders, so braces in the SQL would need
            // doubling. On error, the CATCH first returns a one-row result set with err_msg,
            // errnunber and errstate, then raises the message at severity 16 and rolls back. A
            // caller therefore sees both a result set and an error.
            sql.Append($@" 
 create procedure  sp_Opdbill_InsertNew( 
 @ddate datetime, @Hospid int, @IPDNO int , @Ac_code int , @Refid int, @Firm int , @Userid int, @Amount numeric(19,2) , @Discount numeric(19,2), 
 @Vat numeric(19,2), @Paid numeric(19,2), @Advance numeric(19,2), @Tender numeric(19,2), @Due numeric(19,2) , @Ageday float,    
 @Member bit, @Posted bit, @BillTime varchar(15), @BillMode varchar(10), @P_Type varchar(10), @Remarks varchar(100), @Contact varchar(100), 
 @Inv_no varchar(11), @Fy varchar(1) , @Canceled bit, @PostLedger bit, @IPD bit, @bedno varchar(15),  
 @labno varchar(20), @grpid int , @scheme int, @clinical varchar(100), @er bit, @collection_date datetime, @report_date datetime, @technician int , 
 @pathologist int, @appointment_id varchar(11), @RegType varchar(11), @MartialStatus varchar(7), @Occupation varchar(25), @reg bit , @email varchar(50),  
 @consid int, @FOREIGNER bit,@appby varchar(30), @telno varchar(30), @reqby varchar(30), @organization varchar(50),   @dpid int, @xchange numeric(12,2), 
 @foreign_currenty varchar(3) ,@foreign_amount numeric(12,2),@foreign_discount numeric(12,2) ,@foreign_vat numeric(12,2), 
 @barcode char(12), @prev_inv_no varchar(11) , @refund bit, @service_type_id int , @freehealth_id int, @salestype char(2), 
 @roundoff numeric(12,2),@dailynumber int, @pf varchar(50), @speciality varchar(50),  @patienttype varchar(50), @mrlocation varchar(50), @patient_category varchar(50),  
 @Insurance bit, @night bit , @patient_type varchar(20), @claim_code int, @branch_center varchar(20), @return_id int, @ssf bit, @ssf_scheme_id int, 
 @ssf_pc numeric(12,2), @insurance_amount numeric(12,2) ,@icdcode varchar(10) ,@icdcode2 varchar(10) 
  
  
  ) 
  as 
   begin try  
                            begin transaction  
                        
  
  Insert Into opdbill ( ddate, Hospid, IPDNO, Ac_code, Refid, Firm, [User], Amount, Discount, Vat, Paid, Advance, Tender, Due, Ageday,    
       Member, Posted, BillTime, BillMode, P_Type, Remarks, Contact, Inv_no, Fy, canceled, PostLedger, IPD, bedno, labno, grpid, scheme , clinical,  
       er, collection_date, report_date, technician, pathologist, appointment_id, RegType, MartialStatus, Occupation,  
        reg, email, consid, FOREIGNER, appby, telno, reqby, organization, dpid, xchange, foreign_currenty,  
        foreign_amount, foreign_discount, foreign_vat, barcode, prev_inv_no, refund, service_type_id, freehealth_id, salestype, roundoff , dailynumber , 
 	    pf, speciality, patienttype, mrlocation, patient_category, insurance, night, patient_type, claim_code, branch_center, return_id, ssf, ssf_scheme_id, 
 		 ssf_pc, insurance_amount ,print_count,icdcode,icdcode2)   
  
       Values ( @ddate, @Hospid, @IPDNO, @Ac_code, @Refid, @Firm, @Userid, @Amount, @Discount, @Vat, @Paid, @Advance, @Tender, @Due, @Ageday,    
       @Member, @Posted, @BillTime, @BillMode, @P_Type, @Remarks, @Contact, @Inv_no, @Fy, @Canceled, @PostLedger, @IPD, @bedno,  
       @labno, @grpid, @scheme, @clinical, @er, @collection_date, @report_date, @technician, @pathologist, @appointment_id,  
       @RegType, @MartialStatus, @Occupation, @reg, @email, @consid, @FOREIGNER, @appby, @telno, @reqby, @organization,  
       @dpid, @xchange, @foreign_currenty,@foreign_amount,@foreign_discount, @foreign_vat, 
 	     @barcode, @prev_inv_no, @refund, @service_type_id, @freehealth_id, @salestype, @roundoff, @dailynumber, @pf, 
 	   @speciality,   @patienttype, @mrlocation, @patient_category, @Insurance, @night, @patient_type, @claim_code, @branch_center, @return_id , @ssf, 
 	    @ssf_scheme_id, @ssf_pc, (@amount*@ssf_pc)/100 ,0 ,@icdcode,@icdcode2)   
  
    commit transaction  
                          end try  
                          begin catch  
                            select ERROR_MESSAGE() as err_msg, ERROR_NUMBER() as errnunber,  
                            ERROR_STATE() as errstate  
                          	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  
                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   
                            raiserror(@err_msg,16,1)  
                            rollback transaction  
                          end catch  
 ");

            try
            {

                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_Opdbill_InsertNew", 1, "Success", "api/OpdBillInsertNew");

            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_Opdbill_InsertNew", 0, ex.Message, "api/OpdBillInsertNew");
            }



        }

        /// <summary>
        /// Creates sp_tMPopdRECSum, which returns one row of totals over a user's staged lines.
        /// With no rows for that user, every aggregate in the row is null rather than 0.
        /// </summary>
        public void TmpOpdRecSum()
        {
            StringBuilder sql = new StringBuilder();

            sql.Append(" CREATE procedure sp_tMPopdRECSum @userid int ");

            sql.Append(" as ");

            // TAMOUNT is the gross sum of qty*RATE. TDISCOUNT, duemat and vatamt sum the stored
            // per-line values as written by the insert and update procedures.
            sql.Append(" SELECT SUM(qty*RATE) AS TAMOUNT, SUM(disc_amt) AS TDISCOUNT, sum(dueamt) as duemat,  ");

            // VatAmt1 recomputes VAT from the DISC percentage instead of disc_amt. For qty 2, rate
            // 100, DISC 10 and vat 13, the line gives (200 - 20) * 13 / 100 = 23.40. The two VAT
            // totals can differ when stored vatamt was computed another way.
            sql.Append(" sum(vatamt) as vatamt, sum (((qty*rate)-(qty*rate*DISC/100))*vat/100 )as VatAmt1  ");

            sql.Append(" FROM  tMPopdREC  with (nolock)   ");

            sql.Append(" where userid=@userid ");

            sql.Append("  ");

            sql.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_tMPopdRECSum", 1, "Success", "api/tempOpdRecSum");
            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tMPopdRECSum", 0, ex.Message, "api/tempOpdRecSum");
            }


        }
        

        /// <summary>
        /// Creates sp_tmpOpdRecDeleteById, which removes the single staged line with the given sn.
        /// Because sn is assigned across all users by sp_tmpOpdRecInsert, no userid check is used.
        /// An unknown sn deletes nothing and raises no error.
        /// </summary>
        public void TmpOpdRecDeleteById()
        {

            StringBuilder sql = new StringBuilder();
            sql.Append("  ");

            sql.Append(" create procedure sp_tmpOpdRecDeleteById @sn int ");

            sql.Append(" as ");

            sql.Append(" delete from tmpopdrec where sn=@sn ");

            sql.Append("  ");

            sql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_tmpOpdRecDeleteById", 1, "Success", "api/tempOpdRecInsert/Delete/{id}");
            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tmpOpdRecDeleteById", 0, ex.Message, "api/tempOpdRecInsert/Delete/{id}");
            }

        }

        /// <summary>
        /// Creates sp_tmpOpdRecDeleteByUserid, which empties one user's staging rows inside a
        /// try/catch and transaction. The effect matches sp_tmpopdrecDelete, but any error is
        /// rolled back and re-raised. Log calls pass an empty route string.
        /// </summary>
        public void TmpOpdRecDeleteByUserId()
        {
            StringBuilder sql = new StringBuilder();

            sql.Append(" \t\t\t ");

            sql.Append("  CREATE procedure sp_tmpOpdRecDeleteByUserid @userid int ");

            sql.Append(" as ");

            sql.Append("  ");

            sql.Append("  \tbegin try  ");

            sql.Append(" \t\t\tbegin transaction  ");

            // All of a user's rows are removed in one statement, so a failure rolls back to the
            // full set and does not leave a partial delete.
            sql.Append(" delete from tmpopdrec where userid=@userid ");

            sql.Append(" \t\t  commit transaction ");

            sql.Append(" \t end try  ");

            sql.Append(" \tbegin catch  ");

            sql.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");

            sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");

            sql.Append("  ");

            sql.Append("     raiserror(@err_msg,16,1) ");

            sql.Append(" \t\trollback transaction ");

            sql.Append(" \t ");

            sql.Append(" \t\t\tend catch ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_tmpOpdRecDeleteByUserid", 1, "Success", "");

            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tmpOpdRecDeleteByUserid", 0, ex.Message, "");
            }



        }
        /// <summary>
        /// Creates sp_OPDRecPostAuto, which copies staged lines into opdrec under a given invoice
        /// number. While copying, it resets sn to continue opdrec's numbering and recomputes
        /// discount, VAT and sample fields from the switch parameters. The string-valued switches
        /// compare only against the exact texts 'YES' and 'NO'.
        /// </summary>
        public void OpdRecPostAuto()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("  ");

            sql.Append(" CREATE procedure sp_OPDRecPostAuto ");

            sql.Append(" @inv_no varchar(11),  @PRODUCT_DISCOUNT varchar(11),  @hospid int,  @firm int,  @etdisc numeric(12,2), ");

            sql.Append(" @ndisc numeric(12,2),  @nvat numeric(12,2), ");

            sql.Append(" @sn int,  @ddate datetime,  @IPDBillSave bit,  @x_rate numeric(12,2),  @refund bit,  ");

            sql.Append(" @gTaxOnDiscount varchar(10), @gSampleCollect varchar(11),  ");

            // @userid defaults to null, and a null value posts the staged rows of every user.
            // sp_OpdbillAllInsert always passes its own @userid.
            sql.Append(" @gForeingExchange varchar(3), @userid int = null ");

            sql.Append(" as ");

            sql.Append(" declare @serial int ");

            // @serial is opdrec's highest sn plus one, or 1 when opdrec is empty. The read takes
            // no lock hint, so it relies on the caller's transaction for isolation.
            sql.Append(" select @serial=max(sn) from opdrec ");

            sql.Append(" set @serial = isnull(@serial,0)+1 ");

            sql.Append("  ");

            sql.Append("        insert into opdrec (sn, hospid, servid, firm, qty, ddate, rate, disc, vat, done, panel, inv_no,  ");

            sql.Append(" \t   formatted, lines, disc_amt, vatamt, dueamt, paid, process, cost, testnote, sample_collected, sample_date  )  ");

            sql.Append("  ");

            sql.Append("        select  ");

            // Each new sn is the staged sn plus @serial. If opdrec's maximum is 40, @serial is 41,
            // and staged rows with sn 5 and 6 become 46 and 47. The gaps follow the gaps in the
            // staged numbering.
            sql.Append("        a.Sn+@serial as sn , @hospid  as  Hospid, a.Servid, @firm as Firm, a.qty,  ");

            sql.Append("        @ddate as Ddate, a.Rate,  ");

            sql.Append("  ");

            // A positive @ndisc replaces every line's own disc percentage. A zero or negative
            // value keeps the staged value.
            sql.Append(" \t   case when @ndisc>0 then @ndisc else a.disc end as disc, ");

            sql.Append("  ");

            sql.Append("        a.Vat, isnull( Done,0) as done , a.Panel,  ");

            sql.Append("        @inv_no as Inv_no, a.formatted, a.lines,  ");

            sql.Append("  ");

            sql.Append(" \t ");

            // When PRODUCT_DISCOUNT is 'NO' or @ndisc is positive, disc_amt is rate * qty * @ndisc
            // / 100, so 'NO' with @ndisc 0 gives 0. Otherwise the staged disc_amt gets an extra
            // share: qty * rate, times @x_rate only when gForeingExchange is 'YES', times @etdisc
            // / 100. With disc_amt 5, qty 2, rate 100 and etdisc 5, the result is 15.
            sql.Append("         case when  (  (@PRODUCT_DISCOUNT='NO') or (@ndisc>0)  ) then  ( a.rate *  a.qty  * @ndisc /100 ) ");

            sql.Append(" \t\telse  ");

            sql.Append(" \t\ta.disc_amt + ( a.qty * ( a.rate*( case when @gForeingExchange='YES' then @x_rate else 1 end ) ) * @etdisc/100 ) end ");

            sql.Append(" \t\tas disc_amt,  ");

            sql.Append("        ");

            sql.Append("  ");

            // When gTaxOnDiscount is 'YES', VAT is charged on the gross amount: qty 2, rate 100,
            // VAT 13 gives 26. Otherwise, under the discount condition above, VAT is charged after
            // the @ndisc discount, so with @ndisc 10 it is 180 * 13 / 100 = 23.40. In every other
            // case the staged vatamt is kept.
            sql.Append("         case when @gTaxOnDiscount='YES' THEN ");

            sql.Append("         a.qty * a.rate * a.VAT/100  ");

            sql.Append(" \t\telse ");

            sql.Append("           case when ( (@PRODUCT_DISCOUNT='NO') or (@ndisc>0) ) THEN ");

            sql.Append("              (( a.qty * a.rate )- ( ( a.rate *  a.qty  * @ndisc /100 ) ) )*a.VAT/100  else ");

            sql.Append("              a.vatamt ");

            sql.Append(" \t\t\t end ");

            sql.Append(" \t\t\t end as vatamt, ");

            sql.Append("  ");

            sql.Append("  ");

            // paid always starts at 0. testnote takes the service's footnote, which is null when
            // the left join finds no service row.
            sql.Append("        a.dueamt, 0 as  paid, a.process, a.cost, b.footnote,   ");

            sql.Append("  ");

            // With gSampleCollect 'YES', the line is posted as not yet collected, with
            // sample_collected 0 and a null sample_date. Any other value marks it collected at the
            // server's current time.
            sql.Append("       case when @gSampleCollect='YES' then ");

            sql.Append("        0 ");

            sql.Append("       else ");

            sql.Append("        1 ");

            sql.Append(" \t   end,  ");

            sql.Append("  ");

            sql.Append("       case when @gSampleCollect='YES' then ");

            sql.Append("       null  ");

            sql.Append("       else ");

            sql.Append(" \t  getdate()  ");

            sql.Append(" \t   end ");

            sql.Append("  ");

            sql.Append("        ");

            sql.Append("        from tmpopdrec a  ");

            sql.Append("  ");

            sql.Append("        left join service b on a.servid=b.servid  ");

            sql.Append("        where (@userid is null or a.userid=@userid)  ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("        order by a.sn  ");

            sql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_OPDRecPostAuto", 1, "Success", "");

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OPDRecPostAuto", 0, ex.Message, "");
            }
        }

        /// <summary>
        /// Creates sp_PanelRecPostAuto, which expands each staged panel into one panelrec row per
        /// member service. It spreads the price charged for the panel across members in proportion
        /// to their standard rates. Staged rows are read by userid, so this has to run before the
        /// user's staging rows are deleted.
        /// </summary>
        public void PanelRecPostAuto()
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("  ");

            sql.Append(" create procedure sp_PanelRecPostAuto ");

            sql.Append(" @inv_no varchar(11), @userid int ");

            sql.Append(" as ");

            sql.Append("  ");

            sql.Append("        insert  into panelrec (servid, inv_no, done, formatted, lines, master_servid, ratea)  ");

            // RATEA is the charged panel rate times this member's rateA divided by the panel's
            // total rateA, using dbo.safeDivide. If a panel charged 500 has members at 100 and
            // 300, the total is 400, so they get 125 and 375. formatted defaults to 0 when null,
            // and done always starts at 0.
            sql.Append("        select a.servid, @inv_no as inv_no, 0 as done, isnull(c.formatted,0), c.lines, a.panelid as master_servid, E.RATE* DBO.safeDivide( C.RATEA,  d.rateA ) AS RATEA  ");

            sql.Append("        from panel a  ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        left join service b  ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        on a.panelid=b.servid  ");

            sql.Append("  ");

            sql.Append("        left join service c  with (nolock)  on a.SERVID=c.SERVID  ");

            // D totals member rateA per panel over the whole panel table, giving the divisor for
            // the proportion above.
            sql.Append("        LEFT JOIN ( SELECT PANELID, SUM(RATEA) AS RATEA FROM PANEL A  ");

            sql.Append("        LEFT JOIN SERVICE B ON A.SERVID=B.SERVID GROUP BY PANELID ) D ON A.PANELID=D.PANELID  ");

            // E takes the highest rate the user staged for each service. When the same panel is
            // staged twice at different rates, the larger rate is the one split among members.
            sql.Append("        left join ( select servid, max(rate) as rate  ");

            sql.Append(" \t   from tmpOpdrec where userid=@userid group by servid ) e on a.panelid=e.servid  ");

            sql.Append("  ");

            // Only staged rows flagged panel=1 with [type] equal to the empty string are expanded.
            // A null type fails that test.
            sql.Append("        where a.panelid in (select servid from tmpopdrec ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        where panel=1  and type='' and userid=@userid )  ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_PanelRecPostAuto", 1, "Success", "");

            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PanelRecPostAuto", 0, ex.Message, "");
            }



        }

        public void TestReqPostAuto()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" CREATE procedure sp_TestReqPostAuto ");

            sql.Append(" @hospid INT, @minday INT,  @inv_no  VARCHAR(11),  @ddate datetime ,  @sex varchar(6) ,  @labno varchar(20), @userid int ");

            sql.Append(" as ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("        insert into testreq ( id, hospid , Servid, Datatype, ddate, inv_no,  ");

            sql.Append("        Particular, Sex, MinValue, MaxValue, Unit,Result, Remarks,  ");

            sql.Append("        Minday, Maxday, Age, Done, abnormal, serial, specialrange, ref_code, labno, calculation, cal_number, special_sign , child  )   ");

            sql.Append("  ");

            sql.Append("        select  ");

            // id takes labdetail's sn. Result starts as the stored result or '' when that is null,
            // and Done and abnormal both start at 0.
            sql.Append("        sn as id, @hospid as hospid , Servid, Datatype, @ddate, @inv_no as inv_no,  ");

            sql.Append("        Particular, Sex, MinValue, MaxValue, Unit, isnull(result,'') as Result, Remarks,  ");

            sql.Append("        Minday, Maxday, Age, 0 as Done, 0 as abnormal, serial, specialrange, ref_code, @labno, calculation, cal_number, special_sign, child   ");

            sql.Append("        from labdetail  ");

            sql.Append("  ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        where isnull(inactive,0)=0 and servid in (select servid from tmpopdrec  ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            // Branch one covers tests staged directly, meaning panel=0 with an empty type. It
            // takes only parameters with age=0, which apply regardless of the @minday value.
            sql.Append("        where panel=0 and type='' and userid=@userid )  ");

            sql.Append("        and (sex='(None)' or sex=@sex ) and age=0  ");

            sql.Append("        union all  ");

            sql.Append("  ");

            sql.Append("        select  ");

            sql.Append("        sn as id, @hospid hospid , Servid, Datatype, @ddate, @inv_no as inv_no,  ");

            sql.Append("        Particular, Sex, MinValue, MaxValue, Unit, isnull(result,'') as Result, Remarks,  ");

            sql.Append("        Minday, Maxday, Age, 0 as Done, 0 as abnormal, serial, specialrange, ref_code, @labno, calculation, cal_number ,special_sign, child  ");

            sql.Append("        from labdetail  ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        where isnull(inactive,0)=0 and servid in (select servid from tmpopdrec ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        where panel=0 and type='' and userid=@userid )  ");

            sql.Append("        and (sex='(None)' or sex=@sex )  ");

            // Branch two takes age=1 parameters whose range holds @minday, with minday strictly
            // below it and maxday at or above it. For @minday 400, a row with range 365 to 5475 is
            // included. A row with minday 400 or maxday 365 is not.
            sql.Append("        and  minday<@minday and maxday>=@minday  ");

            sql.Append("        AND AGE=1  ");

            sql.Append("  ");

            sql.Append("        union all  ");

            sql.Append("  ");

            sql.Append("        select  ");

            sql.Append("        sn as id, @hospid hospid , Servid, Datatype, @ddate, @inv_no as inv_no,  ");

            sql.Append("        Particular, Sex, MinValue, MaxValue, Unit, isnull(result,'') as Result, Remarks,  ");

            sql.Append("        Minday, Maxday, Age, 0 as Done, 0 as abnormal, serial, specialrange, ref_code, @labno , calculation, cal_number , special_sign, child  ");

            sql.Append("        from labdetail  ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            // Branch three takes age=0 parameters of services that belong to a staged panel. It
            // also takes services one level deeper, that is, members of panels that are themselves
            // members of a staged panel.
            sql.Append("        where isnull(inactive,0)=0 and ( servid in (select servid from panel  ");

            sql.Append("  ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        where panelid in ( select servid from tmpopdrec ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        where panel=1  and type='' and userid=@userid ) )  ");

            sql.Append("  ");

            sql.Append("         OR SERVID IN  ");

            sql.Append("  ");

            sql.Append("         (  ");

            sql.Append("        select servid From panel where panelid in (  ");

            // This nested lookup filters staged rows only on panel=1 and userid, without the type
            // condition used elsewhere.
            sql.Append("        select servid From panel where panelid in (select servid  ");

            sql.Append("        from tmpopdrec where panel=1  and userid=@userid  )  ");

            sql.Append("        )  ");

            sql.Append("        )  ");

            sql.Append("  ");

            sql.Append("        )  ");

            sql.Append("  ");

            sql.Append("        and (sex='(None)' or sex=@sex ) and age=0  ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("        union all  ");

            sql.Append("        select  ");

            sql.Append("        sn as id, @hospid hospid , Servid, Datatype, @ddate, @inv_no as inv_no,  ");

            sql.Append("        Particular, Sex, MinValue, MaxValue, Unit, isnull(result,'') as Result, Remarks,  ");

            sql.Append("        Minday, Maxday, Age, 0 as Done, 0 as abnormal, serial, specialrange, ref_code, @labno, calculation, cal_number, special_sign , child  ");

            sql.Append("        from labdetail  ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            // Branch four takes age=1 parameters of direct members of staged panels, with the same
            // strict-lower, inclusive-upper range test as branch two. It does not reach the nested
            // members that branch three includes.
            sql.Append("        where isnull(inactive,0)=0 and servid in (select servid from panel where panelid in ( select servid from tmpopdrec ");

            sql.Append("        ");

            sql.Append("        with (nolock)  ");

            sql.Append("  ");

            sql.Append("        where panel=1  and type='' and userid=@userid ) )  ");

            sql.Append("        and (sex='(None)' or sex=@sex ) and age=1  ");

            sql.Append("        and  minday<@minday and maxday>=@minday  ");

            sql.Append("  ");

            sql.Append("  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_TestReqPostAuto", 1, "Success", "");

            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_TestReqPostAuto", 0, ex.Message, "");
            }

        }

        /// <summary>
        /// Creates sp_OpdbillAllInsert, which posts a user's whole staged bill as one unit of work.
        /// It writes the opdbill header, the opdrec lines, an optional receipt, the panel expansion
        /// and the test requests. It then clears the staging rows and records initial print state.
        /// A failure at any step rolls back all of them.
        /// </summary>
        public void OpdbillAllInsert()
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("  ");
            sql.Append("  ");

            sql.Append(" CREATE procedure sp_OpdbillAllInsert  ");

            sql.Append(" @ddate datetime, @Hospid int, @IPDNO int , @Ac_code int , @Refid int, @Firm int , @Userid int, @Amount numeric(19,2) , @Discount numeric(19,2), ");

            sql.Append(" @Vat numeric(19,2), @Paid numeric(19,2), @Advance numeric(19,2), @Tender numeric(19,2), @Due numeric(19,2) , @Ageday float,    ");

            sql.Append(" @Member bit, @Posted bit, @BillTime varchar(15), @BillMode varchar(10), @P_Type varchar(10), @Remarks varchar(100), @Contact varchar(100), ");

            sql.Append(" @Inv_no varchar(11), @Fy varchar(1) , @Canceled bit, @PostLedger bit, @IPD bit, @bedno varchar(15),  ");

            sql.Append(" @labno varchar(20), @grpid int , @scheme int, @clinical varchar(100), @er bit, @collection_date datetime, @report_date datetime, @technician int , ");

            sql.Append(" @pathologist int, @appointment_id varchar(11), @RegType varchar(11), @MartialStatus varchar(7), @Occupation varchar(25), @reg bit , @email varchar(50),  ");

            sql.Append(" @consid int, @FOREIGNER bit,@appby varchar(30), @telno varchar(30), @reqby varchar(30), @organization varchar(50),   @dpid int, @xchange numeric(12,2), ");

            sql.Append(" @foreign_currenty varchar(3) ,@foreign_amount numeric(12,2),@foreign_discount numeric(12,2) ,@foreign_vat numeric(12,2), ");

            sql.Append(" @barcode char(12), @prev_inv_no varchar(11) , @refund bit, @service_type_id int , @freehealth_id int, @salestype char(2), ");

            sql.Append(" @roundoff numeric(12,2),@dailynumber int, @pf varchar(50), @speciality varchar(50),  @patienttype varchar(50), @mrlocation varchar(50), @patient_category varchar(50),  ");

            sql.Append(" @Insurance bit, @night bit , @patient_type varchar(20), @claim_code int, @branch_center varchar(20), @return_id int, @ssf bit, @ssf_scheme_id int, ");

            sql.Append(" @ssf_pc numeric(12,2), @insurance_amount numeric(12,2) ,@PRODUCT_DISCOUNT varchar(11),   ");

            sql.Append(" @etdisc numeric(12,2),@ndisc numeric(12,2),  @nvat numeric(12,2),@sn int,   ");

            sql.Append(" @IPDBillSave bit,  @x_rate numeric(12,2),   ");

            sql.Append(" @gTaxOnDiscount varchar(10), @gSampleCollect varchar(11), @gForeingExchange varchar(3),  ");

            // These trailing parameters feed only the receipt and test steps. @receipt_amount
            // decides whether a receipt is written, and @minday and @sex select the lab
            // parameters.
            sql.Append(" @R_no varchar(11), @receipt_amount numeric(18,2), @SerialNo int,@rebate numeric(12,2), @minday INT,  @sex varchar(6)   ");

            sql.Append("  ");

            sql.Append(" as ");

            sql.Append("   ");

            sql.Append("  begin try ");

            // Every called procedure without its own transaction joins this one, so the header,
            // lines, receipt, panel and test rows commit together or not at all.
            sql.Append("   begin transaction ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("  ");

            // Arguments are positional and must follow sp_Opdbill_Insert's parameter order
            // exactly. The same holds for each exec below.
            sql.Append("  exec sp_Opdbill_Insert ");

            sql.Append("  @ddate , @Hospid , @IPDNO  , @Ac_code  , @Refid , @Firm  , @Userid , @Amount  , @Discount , ");

            sql.Append(" @Vat , @Paid , @Advance , @Tender , @Due  , @Ageday  ,    ");

            sql.Append(" @Member , @Posted , @BillTime , @BillMode , @P_Type , @Remarks , @Contact , ");

            sql.Append(" @Inv_no , @Fy   , @Canceled , @PostLedger , @IPD , @bedno ,  ");

            sql.Append(" @labno , @grpid  , @scheme , @clinical , @er , @collection_date , @report_date , @technician  , ");

            sql.Append(" @pathologist , @appointment_id , @RegType , @MartialStatus  , @Occupation  , @reg  , @email ,  ");

            sql.Append(" @consid , @FOREIGNER ,@appby , @telno , @reqby , @organization ,   @dpid , @xchange , ");

            sql.Append(" @foreign_currenty   ,@foreign_amount ,@foreign_discount  ,@foreign_vat , ");

            sql.Append(" @barcode  , @prev_inv_no  , @refund , @service_type_id  , @freehealth_id , @salestype  , ");

            sql.Append(" @roundoff ,@dailynumber , @pf , @speciality ,  @patienttype , @mrlocation , @patient_category ,  ");

            sql.Append(" @Insurance , @night  , @patient_type , @claim_code , @branch_center , @return_id , @ssf , @ssf_scheme_id , ");

            sql.Append(" @ssf_pc , @insurance_amount   ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("  ");

            // @userid limits posting to this user's staged rows. Passing null would post every
            // user's rows, because that is how sp_OPDRecPostAuto treats a null @userid.
            sql.Append(" exec sp_OPDRecPostAuto @inv_no  ,  @PRODUCT_DISCOUNT  ,  @hospid  ,  @firm  ,  @etdisc  , ");

            sql.Append(" @ndisc ,  @nvat  , ");

            sql.Append(" @sn  ,  @ddate  ,  @IPDBillSave  ,  @x_rate  ,  @refund  , @gTaxOnDiscount  , @gSampleCollect  ,  ");

            sql.Append(" @gForeingExchange , @userid  ");

            sql.Append("   ");

            sql.Append("  ");

            // A receipt is written only when @receipt_amount is above 0. A zero, negative or null
            // amount skips it.
            sql.Append(" if @receipt_amount>0  ");

            sql.Append(" begin ");

            sql.Append(" exec sp_Receipt_Insert ");

            // Due is passed as an empty string and Amount as @receipt_amount, so the receipt
            // records the amount paid now rather than the bill's @Amount.
            sql.Append(" @ddate , @R_no , @Inv_no  , @Fy  , @BIlltime , ''  , @Remarks  , @Hospid  ,  ");

            sql.Append(" @Userid   , @firm  , @receipt_amount  , @canceled   , @PostLedger   ,  @ipdno  , @ipd  , @SerialNo  , ");

            sql.Append("  @refund  , @rebate   ");

            sql.Append(" end ");

            sql.Append("  ");

            sql.Append("  ");

            // The panel and test steps read tmpopdrec, so they must stay before the delete on the
            // later line. Otherwise they would find no staged rows and insert nothing.
            sql.Append(" exec sp_PanelRecPostAuto @inv_no , @userid  ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append(" exec sp_TestReqPostAuto  @hospid  , @minday  ,  @inv_no  ,  @ddate   ,  @sex   ,  @labno  , @userid   ");

            sql.Append("  ");

            // The user's staging rows are removed only after every step that reads them has run,
            // inside the same transaction.
            sql.Append(" exec sp_tmpopdrecDelete @userid ");

            // New bills start with print_count 0 and ORIGINAL_PENDING 1. sp_OPDBillPrintById reads
            // this print_count back.
            sql.Append(" exec  sp_opdbill_infoInsert @inv_no,0,1 ");

            sql.Append("  ");

            sql.Append("   commit transaction ");

            sql.Append(" end try ");

            sql.Append(" begin catch ");

            // The catch returns the error details as a result set, raises the message at severity
            // 16, and then rolls back. The rollback still runs because RAISERROR at this severity
            // does not end the CATCH block.
            sql.Append("   select ERROR_MESSAGE() as err_msg, ERROR_NUMBER() as errnunber, ");

            sql.Append("   ERROR_STATE() as errstate ");

            sql.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");

            sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");

            sql.Append("   raiserror(@err_msg,16,1) ");

            sql.Append("   rollback transaction ");

            sql.Append(" end catch ");

            sql.Append("  ");

            sql.Append("  ");

            sql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_OpdbillAllInsert", 1, "Success", "");

            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OpdbillAllInsert", 0, ex.Message, "");
            }

        }

        /// <summary>
        /// Creates sp_OPDBillPrintById, which returns the data for printing one bill: one row per
        /// opdrec line, with header, patient, firm and configuration values repeated on each row.
        /// </summary>
        public void OPDBillPrintById()
        {

            StringBuilder sql = new StringBuilder();
            // Configuration texts come from dbo.fn_config. Because opdrec is left joined, a bill
            // with no lines still returns one row with null line columns. Net is amount - discount
            // + vat - roundoff, and roundoff is shown negated: 1000, 100, 117 and 0.50 give Net
            // 1016.50 and roundoff -0.50. With ssf_pc 20, ssf_pc1 is 80 and ssf_amt1 is 813.20.
            // Insured lines get the SSF or reference code as a prefix. Member details come from
            // the parent member when pid is above 0, except relation.
            sql.Append(@" create procedure sp_OPDBillPrintById @inv_no char(11)   
       as   
       declare @firm_address varchar(max), @telephone varchar(max), @venue varchar(max), @FOOTER1 VARCHAR(MAX), @FOOTER5 VARCHAR(MAX), @vatable varchar(10), @COPY_OF_ORIGINAL_SECOND varchar(10)   
       set @firm_address = dbo.fn_config('ADDRESS')   
       set @venue = dbo.fn_config('VENUE')   
       set @telephone = dbo.fn_config('TELEPHONE1')   
       set @footer1 = dbo.fn_config('FOOTER1')   
       set @footer5 = dbo.fn_config('FOOTER5')   
       set @footer5 = dbo.fn_config('FOOTER5')   
       set @vatable = dbo.fn_config('VATABLE')   
       set @COPY_OF_ORIGINAL_SECOND = dbo.fn_config('COPY_OF_ORIGINAL_SECOND')   
       select r.groupname, @vatable AS vatable, @COPY_OF_ORIGINAL_SECOND as COPY_OF_ORIGINAL_SECOND,  @footer1 as footer1, @footer5 as footer5, @firm_address as firm_address, @venue as venue, @telephone as firm_telephone,  a.firm, q.firmname,   
       q.regno, a.labno, isnull(p.print_count,0) as printcount, isnull(p.print_count,0) as print_count, C.policyid, a.claim_code, a.insurance,  a.remarks, a.ddate, d.bs_date, a.inv_no, a.hospid, c.pname, c.address, c.contact, c.telephone,   
       dbo.fn_AgeDay( a.ageday) as ageymd, c.sex , e.username,   
       b.servid,   case when A.insurance=1 then case when A.ssf=1 then ISNULL(F.ssf_code,'')+' - ' else  ISNULL(F.ref_code,'')+' - ' end else '' end + F.servname as servname, 
       b.qty, b.rate, b.QTY*b.rate as amt,   
       a.amount, a.discount,b.disc,b.disc_amt, a.vat, a.amount-a.discount as subtotal,   
       -isnull(a.roundoff, 0 )as roundoff, a.amount-a.discount+a.vat-isnull(a.roundoff, 0 ) as Net,   
       dbo.inwords(a.amount-a.discount+a.vat-isnull(a.roundoff, 0 )) +' ONLY.' as inwords, a.barcode, a.billtime, a.tender, a.due, a.billmode, a.p_type, g.referer, a.print_count,   
       h.member_name, i.army_type_detail, j.rank_detail, k.pension_detail,   
       l.unit_detail, 
	   m.relation_detail , n.ORGNAME, 
	   o.pname as parent_name, 
	   a.patient_type   
       , a.ssf, a.ssf_scheme_id, a.ssf_pc, case when a.ssf_pc>0 then 100 - a.ssf_pc else 0 end as ssf_pc1,
        	 ( (a.amount-a.discount+a.vat-isnull(a.roundoff,0) )*(  (case when a.ssf_pc>0 then 100 - a.ssf_pc else 0 end)  ))/100 as ssf_amt1  ,
        	 t.REFERER as consultant,
			 a.bedno,f.roomno,t.regno as nmc_no,  A.amount-A.insurance_amount as copay,v.DETAIL as speciality
       from opdbill a   
       left join opdrec b on a.inv_no=b.inv_no   
       left join member c on a.hospid=c.hospid   
       left join calendar d on a.ddate=d.ad_date   
       left join userlist e on a.[USER]=e.userid   
       left join service f on b.servid=f.servid   
       left join referer g on a.refid=g.refid   
       left join referer t on a.consid=t.refid   
       left join member o on c.pid=o.hospid   
       left join member_name h on case when c.pid>0 then o.member_name_id else c.member_name_id end=h.member_name_id   
       left join member_army_type i on  case when c.pid>0 then o.army_type_id else c.army_type_id end =i.army_type_id   
       left join member_rank j on  case when c.pid>0 then o.rank_id else c.rank_id end =j.rank_id   
       left join member_pension k on  case when c.pid>0 then o.pension_id else c.pension_id end =k.pension_id   
       left join member_unit l on  case when c.pid>0 then o.units_id else c.units_id end =l.unit_id   
       left join member_relation m on  c.relation_id =m.relation_id   
       left join ORGANIZ n on c.ORGID=n.ORGID   
       left join opdbill_info p on a.inv_no=p.inv_no   
       left join firms q on a.firm=q.firm   
       left join servgroup r on a.dpid=r.grpid   
       left join discount_name s on a.scheme=s.discount_id   
       left join SPECIALITY v on v.SP_ID=t.sp_id
       where a.inv_no=@inv_no order by B.sn

                       
                                                    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                SharedModify.PostModifyLog("sp_OPDBillPrintById", 1, "Success", "api/OpdSection/OpdBillPrintById");

            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OPDBillPrintById", 0, ex.Message, "api/OpdSection/OpdBillPrintById");
            }
        }
        /// <summary>
        /// Creates sp_ChangeInsert, which records one row of change returned to a patient on an
        /// invoice. It numbers the row itself and re-raises any error after rolling back.
        /// </summary>
        public void ChangeInsert()
        {
            StringBuilder sql = new StringBuilder();
            // @max_sn is change's highest sn plus one, or 1 when the table is empty. The read has
            // no lock hints, so the transaction's default isolation decides whether two concurrent
            // calls can read the same maximum. [user] is bracketed because USER is reserved in
            // T-SQL.
            sql.Append($@" create proc sp_ChangeInsert   @ddate datetime, @hospid int, @inv_no varchar(11), @remarks varchar(50), 
                             @change numeric(12,2), @paid numeric(12,2), @user int, @billtime varchar(15)
                             as
                             begin
                                   begin try   
                                   begin transaction  
                            	   declare @max_sn int
                            	   select @max_sn=isnull(max(sn),0)+1 from change
                            insert into  change (sn, ddate, hospid, inv_no, remarks, change, paid, [user], billtime )
                            values (@max_sn, @ddate, @hospid, @inv_no, @remarks, @change, @paid, @user, @billtime )
                               commit transaction  
                               end try   
                               begin catch   
                               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  
                               select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   
                               raiserror(@err_msg,16,1)  
                               rollback transaction  
                               end catch  
                               end  
                             ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString());
                // The route string is stored with the log entry. It does not affect how the
                // procedure is created.
                SharedModify.PostModifyLog("sp_ChangeInsert", 1, "Success", "api/ChangeInsert");
            }catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChangeInsert", 0, ex.Message, "api/ChangeInsert");
            }
        }
    }
}
