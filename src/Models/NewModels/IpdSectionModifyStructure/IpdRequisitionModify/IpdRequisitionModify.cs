/*
 * Creates, in SQL Server, the stored procedures and extra columns behind inpatient requisitions.
 * Each method builds one T-SQL batch in a StringBuilder and sends it through
 * DapperHelper.ExecuteSqlStatement. Any failure is caught and written to the console, so no method
 * throws to its caller. The methods that create procedures also report the outcome through
 * SharedModify.PostModifyLog. The generated procedures stage medicine and service lines per
 * userid, move them under a requisition number in one posting transaction, and read requisitions
 * back by number, hospital or inpatient number. DropProc has to run before the create methods, and
 * AlterBedrack and AlterRequisition before the procedures that use the columns they add.
 */
using System;
using System.Linq;
using System.Web;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdRequisitionModify
{
    /// <summary>
    /// Has no fields and keeps no state between calls, so any method can run again; the order rules
    /// come from the database objects each one touches.
    /// </summary>
    public class IpdRequisitionModify
    {
        /// <summary>
        /// Removes the procedures the create methods below make. CREATE PROCEDURE fails when a
        /// procedure with that name already exists, so this runs first when the procedures are
        /// rebuilt.
        /// </summary>
        public void DropProc()
        {
            // One builder is shared by every block in this method, and each block appends its own
            // if exists/drop text to it before executing.
            var sb = new System.Text.StringBuilder();
            // sys.procedures lists the procedures of the current database. The drop inside
            // begin/end runs only when some name there matches the LIKE pattern, so calling this
            // on a database without the procedure leaves that block doing nothing.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_REFERER_Insert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_REFERER_Insert  ");
            sb.Append(" end ");
           
             
            try
            {
                // A failed drop is only printed, and the method goes on to the next procedure, so
                // one failure does not stop the rest.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                // Console.Write adds no line break, so several error messages in a row print on
                // one line.
                Console.Write("Error info:" + e.Message);
            }



            // Goes with BedInsert, which creates sp_BedRackInsert again after this drop.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_BedRackInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_BedRackInsert  ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            // Goes with IpdRequisitionInsert; the procedure name is spelled here exactly as that
            // method creates it.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_IpdRequisitionDetialInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_IpdRequisitionDetialInsert  ");
            sb.Append(" end ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            // Drops the posting wrapper. Dropping it before or after the procedures it calls makes
            // no difference, because nothing is checked against them at drop time.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_IpdRequsitionPost%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_IpdRequsitionPost  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }



            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeleteFromIpdRequisition%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeleteFromIpdRequisition  ");
            sb.Append(" end ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_RequsitionDetailsSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_RequsitionDetailsSelect  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_RequsitionMasterSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_RequsitionMasterSelect  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            // This block and the two after it remove the three procedures that
            // sp_IpdRequsitionPost runs in sequence.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_IpdRequisitionInsertNew%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_IpdRequisitionInsertNew  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }



            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_IpdRequisitionDetailNew%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_IpdRequisitionDetailNew  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }



            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_IpdRequisitionServiceDetail%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_IpdRequisitionServiceDetail  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }



            // The next four blocks remove the procedures that work on the per-user staging tables.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TempIpdRequisitionDetailSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TempIpdRequisitionDetailSelect  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TempIpdRequisitionDetailNew%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TempIpdRequisitionDetailNew  ");
            sb.Append(" end ");

           

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TempIpdRequisitionServiceDetail%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TempIpdRequisitionServiceDetail  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TempIpdRequisitionDetailServiceSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TempIpdRequisitionDetailServiceSelect  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_IpdRequisitionMedicineSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_IpdRequisitionMedicineSelect  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_IpdRequisitionServiceSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_IpdRequisitionServiceSelect  ");
            sb.Append(" end ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }



            // Goes with RequsitionDetailsSelectByHospid, the last create method in the class.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_RequsitionDetailsSelectByHospid%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_RequsitionDetailsSelectByHospid  ");
            sb.Append(" end ");

           
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }
        /// <summary>
        /// Adds a username column to ipd_requisition. ALTER TABLE ADD fails when the column already
        /// exists, so a second call only prints that SQL Server error and changes nothing.
        /// </summary>
        public void AlterIpdRequisition()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(" alter table ipd_requisition ");
            sb.Append(" add username varchar(50) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


        }
        /// <summary>
        /// Adds bedno1 to bedrack. This must run before BedInsert, because SQL Server will not
        /// create a procedure that names a missing column of an existing table.
        /// </summary>
        public void AlterBedrack()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(" alter table bedrack ");
            sb.Append(" add bedno1 varchar(10) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


        }
        /// <summary>
        /// Adds genid to both the staging table and the permanent medicine detail table. The
        /// temp-detail procedures, sp_IpdRequisitionDetailNew and the generic joins all read that
        /// column, so this must run before they are created.
        /// </summary>
        public void AlterRequisition()
        {
            var sb = new System.Text.StringBuilder();
            // The two ALTER statements are joined by semicolons and line breaks and sent as one
            // batch, so a single ExecuteSqlStatement call carries both.
            sb.Append(" alter table temp_ipd_requisition_detail\r\nadd genid int;\r\n\r\nalter table ipd_requisition_detail\r\nadd genid int;");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


        }
        /// <summary>
        /// Creates sp_BedRackInsert, which inserts one BedRack row from ten parameters. Parameter
        /// order matches the column list, so callers must pass arguments in that order or by name.
        /// </summary>
        public void BedInsert()
        {
            var sb = new System.Text.StringBuilder();

            sb.Append("    ");
            sb.Append(" create procedure sp_BedRackInsert(   ");
            sb.Append("    ");
            sb.Append("  @BedNo varchar(15)  ,   ");
            sb.Append("  @Wardno int ,   ");
            sb.Append("  @remarkstype varchar(20) ,   ");
            sb.Append("  @remarks varchar(20) ,   ");
            sb.Append("  @discharge_date datetime ,   ");
            sb.Append("  @discharge bit ,   ");
            sb.Append("  @ipdno int ,   ");
            sb.Append("  @admitdate datetime ,   ");
            // bedno1 varchar(10) matches the column that AlterBedrack adds. A longer value is cut
            // to 10 characters or rejected, depending on the session settings.
            sb.Append("  @bedno1 varchar(10) ,   ");
            sb.Append("  @booked int    ");
            sb.Append("    ");
            sb.Append(" )   ");
            sb.Append(" as   ");
            sb.Append(" begin    ");
            sb.Append(" insert into  BedRack(   ");
            sb.Append("  BedNo ,   ");
            sb.Append("  Wardno  ,   ");
            sb.Append("  remarkstype  ,   ");
            sb.Append("  remarks  ,   ");
            sb.Append("  discharge_date  ,   ");
            sb.Append("  discharge ,   ");
            sb.Append("  ipdno ,   ");
            sb.Append("  admitdate ,   ");
            sb.Append("  bedno1  ,   ");
            sb.Append("  booked     ");
            sb.Append("    ");
            sb.Append(" )   ");
            sb.Append("    ");
            sb.Append(" values(   ");
            sb.Append("  @BedNo ,   ");
            sb.Append("  @Wardno  ,   ");
            sb.Append("  @remarkstype  ,   ");
            sb.Append("  @remarks  ,   ");
            sb.Append("  @discharge_date  ,   ");
            sb.Append("  @discharge ,   ");
            sb.Append("  @ipdno ,   ");
            sb.Append("  @admitdate ,   ");
            sb.Append("  @bedno1  ,   ");
            sb.Append("  @booked     ");
            sb.Append("    ");
            sb.Append(" )   ");
            sb.Append(" end   ");
            sb.Append("    ");
            // Unlike the drop and alter methods, every create method from here on logs its result.
            // The arguments are the procedure name, 1 or 0, "Success" or the exception message, a
            // route string (empty here), and 201.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_BedRackInsert", 1, "Success","",201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                // The failure log carries e.Message, so the SQL Server error text, such as a name
                // that already exists, reaches the log as well as the console.
                SharedModify.PostModifyLog("sp_BedRackInsert", 0, e.Message, "", 201);
            }
        }
        /// <summary>
        /// Creates sp_REFERER_Insert, which inserts one REFERER row from the 35 parameters in the
        /// same order as the column and value lists. No transaction or error handling is added
        /// inside the procedure.
        /// </summary>
        public void RefInsert()

        {
            var sb = new System.Text.StringBuilder();

            sb.Append(" create procedure sp_REFERER_Insert(   ");
            sb.Append("  @REFID int ,   ");
            sb.Append("  @SP_ID int ,   ");
            sb.Append("  @REFERER varchar(50) ,   ");
            sb.Append("  @regno varchar(20) ,   ");
            sb.Append("  @ac_code int ,   ");
            sb.Append("  @qualification varchar(100) ,   ");
            sb.Append("  @present varchar(100) ,   ");
            sb.Append("  @professional varchar(100) ,   ");
            sb.Append("  @specialized varchar(100) ,   ");
            sb.Append("  @publication varchar(100) ,   ");
            sb.Append("  @other varchar(100) ,   ");
            sb.Append("  @oncall bit ,   ");
            sb.Append("  @min int ,   ");
            sb.Append("  @password varchar(20) ,   ");
            sb.Append("  @address varchar(50) ,   ");
            sb.Append("  @telephone varchar(25) ,   ");
            sb.Append("  @status varchar(8) ,   ");
            sb.Append("  @template_id int ,   ");
            sb.Append("  @templateid int ,   ");
            sb.Append("  @sm_code int ,   ");
            sb.Append("  @REFERER_TYPE int ,   ");
            sb.Append("  @consultid tinyint ,   ");
            sb.Append("  @patho bit ,   ");
            sb.Append("  @refering bit ,   ");
            sb.Append("  @consult bit ,   ");
            sb.Append("  @doctor bit ,   ");
            sb.Append("  @intime varchar(5) ,   ");
            sb.Append("  @outtime varchar(5) ,   ");
            sb.Append("  @Appointment bit ,   ");
            // numeric(12, 2) keeps two decimal places, so a passed 150.456 is stored as 150.46
            // after SQL Server rounds it.
            sb.Append("  @rate numeric(12, 2) ,   ");
            sb.Append("  @image varchar(max) ,   ");
            sb.Append("  @email varchar(100) ,   ");
            sb.Append("  @zoom_user varchar(200) ,   ");
            sb.Append("  @zoom_apikey varchar(200) ,   ");
            sb.Append("  @zoom_secretkey varchar(200)    ");
            sb.Append(" )   ");
            sb.Append(" as   ");
            sb.Append(" begin    ");
            sb.Append(" insert into REFERER (   ");
            sb.Append("  REFID  ,   ");
            sb.Append("  SP_ID  ,   ");
            sb.Append("  REFERER  ,   ");
            sb.Append("  regno  ,   ");
            sb.Append("  ac_code  ,   ");
            sb.Append("  qualification  ,   ");
            sb.Append("  present  ,   ");
            sb.Append("  professional  ,   ");
            sb.Append("  specialized  ,   ");
            sb.Append("  publication  ,   ");
            sb.Append("  other  ,   ");
            sb.Append("  oncall  ,   ");
            // The square brackets quote min, password, address, status and image as column names,
            // so the statement is not read as using those words in any other sense.
            sb.Append("  [min]  ,   ");
            sb.Append("  [password]  ,   ");
            sb.Append("  [address]  ,   ");
            sb.Append("  telephone  ,   ");
            sb.Append("  [status]  ,   ");
            sb.Append("  template_id  ,   ");
            sb.Append("  templateid  ,   ");
            sb.Append("  sm_code  ,   ");
            sb.Append("  REFERER_TYPE  ,   ");
            sb.Append("  consultid  ,   ");
            sb.Append("  patho  ,   ");
            sb.Append("  refering  ,   ");
            sb.Append("  consult  ,   ");
            sb.Append("  doctor  ,   ");
            sb.Append("  intime  ,   ");
            sb.Append("  outtime  ,   ");
            sb.Append("  Appointment  ,   ");
            sb.Append("  rate,   ");
            sb.Append("  [image]  ,   ");
            sb.Append("  email  ,   ");
            sb.Append("  zoom_user,   ");
            sb.Append("  zoom_apikey,   ");
            sb.Append("  zoom_secretkey   ");
            sb.Append(" )   ");
            sb.Append("    ");
            sb.Append(" values(   ");
            sb.Append("  @REFID  ,   ");
            sb.Append("  @SP_ID  ,   ");
            sb.Append("  @REFERER  ,   ");
            sb.Append("  @regno  ,   ");
            sb.Append("  @ac_code  ,   ");
            sb.Append("  @qualification  ,   ");
            sb.Append("  @present  ,   ");
            sb.Append("  @professional  ,   ");
            sb.Append("  @specialized  ,   ");
            sb.Append("  @publication  ,   ");
            sb.Append("  @other  ,   ");
            sb.Append("  @oncall  ,   ");
            sb.Append("  @min  ,   ");
            sb.Append("  @password  ,   ");
            sb.Append("  @address  ,   ");
            sb.Append("  @telephone  ,   ");
            sb.Append("  @status  ,   ");
            sb.Append("  @template_id  ,   ");
            sb.Append("  @templateid  ,   ");
            sb.Append("  @sm_code  ,   ");
            sb.Append("  @REFERER_TYPE  ,   ");
            sb.Append("  @consultid  ,   ");
            sb.Append("  @patho  ,   ");
            sb.Append("  @refering  ,   ");
            sb.Append("  @consult  ,   ");
            sb.Append("  @doctor  ,   ");
            sb.Append("  @intime  ,   ");
            sb.Append("  @outtime  ,   ");
            sb.Append("  @Appointment  ,   ");
            sb.Append("  @rate,   ");
            sb.Append("  @image  ,   ");
            sb.Append("  @email  ,   ");
            sb.Append("  @zoom_user,   ");
            sb.Append("  @zoom_apikey,   ");
            sb.Append("  @zoom_secretkey   ");
            sb.Append(" )   ");
            sb.Append(" end   ");
          
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_REFERER_Insert", 1, "Success","",201);
            }
            catch(Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_REFERER_Insert", 0, e.Message, "", 201);
            }
        }

        /// <summary>
        /// Creates sp_TempIpdRequisitionDetailSelect, which returns one user's staged medicine
        /// lines in entry order, sn.
        /// </summary>
        public void TempIpdRequisitionDetailSelect()
        {
    var sb = new System.Text.StringBuilder();
            // Both joins are LEFT JOINs, so a staged line whose md_code has no drug row, or whose
            // genid is null, still comes back with prodname or generic as null. a.* already
            // carries the stored prodname, and b.prodname is added beside it.
            sb.Append("    create procedure sp_TempIpdRequisitionDetailSelect @userid int    \r\n as   \r\n select a.*, b.prodname,c.GENERICNAME as generic from temp_ipd_requisition_detail a left join \r\n drug b on a.md_code=b.md_code\r\n left join generic c on a.genid=c.genid\r\n where userid=@userid   \r\n order by sn  ");

            try

            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TempIpdRequisitionDetailSelect", 1, "Success","api/TempIpdRequisitionDetailSelect",201);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_TempIpdRequisitionDetailSelect", 0, ex.Message, "api/TempIpdRequisitionDetailSelect", 201);
            }
         

        }

        public void TempIpdRequisitionDetailNew()
        {
            var sb = new System.Text.StringBuilder();

            // The staging table gives each line its sn. In the catch block, RAISERROR at severity
            // 16 does not stop the block, so the rollback after it still runs, and the caller gets
            // the original message under error number 50000.
            sb.Append(" create proc sp_TempIpdRequisitionDetailNew \r\n @md_code int, @qty int, @userid int, @prodname varchar(200), @s_price numeric(12,2) ,@genid int\r\n  \r\n as \r\n begin try\r\n    begin transaction \r\n insert into temp_ipd_requisition_detail (md_code, prodname, qty, userid, s_price,genid) \r\n values (@md_code, @prodname,  @qty, @userid, @s_price,@genid) \r\n  commit transaction \r\nend try \r\n begin catch \r\n  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  \r\n   select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()  \r\n   raiserror(@err_msg,16,1)  \r\n rollback transaction  \r\nend catch");

            try

            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TempIpdRequisitionDetailNew", 1, "Success", "api/TempIpdRequisitionDetailNew", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_TempIpdRequisitionDetailNew", 0, e.Message, "api/TempIpdRequisitionDetailNew", 201);
            }
        }

        /// <summary>
        /// Creates sp_TempIpdRequisitionServiceDetail, the service counterpart of
        /// sp_TempIpdRequisitionDetailNew, with the same try/transaction/catch shape.
        /// </summary>
        public void TempIpdRequisitionServiceDetail()
        {
    var sb = new System.Text.StringBuilder();
            // The service name is stored as passed in @servname, so later changes to the service
            // table do not alter a staged line.
            sb.Append("create proc sp_TempIpdRequisitionServiceDetail \r\n @servid int, @qty int, @userid int, @servname varchar(200) \r\n  \r\n as \r\n begin try\r\n    begin transaction \r\n insert into temp_ipd_requisition_service_detail (servid, servname, qty, userid) \r\n values (@servid, @servname,  @qty, @userid) \r\n  commit transaction \r\nend try \r\n begin catch \r\n  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  \r\n   select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()  \r\n   raiserror(@err_msg,16,1)  \r\n rollback transaction  \r\nend catch ");

            try

            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TempIpdRequisitionServiceDetail", 1, "Success", "api/TempIpdRequisitionServiceDetail", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_TempIpdRequisitionServiceDetail", 0, e.Message, "api/TempIpdRequisitionServiceDetail", 201);
            }
        }

        /// <summary>
        /// Creates sp_TempIpdRequisitionDetailServiceSelect, which returns one user's staged
        /// service lines ordered by sn.
        /// </summary>
        public void TempIpdRequisitionDetailServiceSelect()
        {
    

            var sb = new System.Text.StringBuilder();
            // The result holds two servname columns: the one stored when the line was staged,
            // through a.*, and the current name from the service table, which is null when servid
            // has no match.
            sb.Append(" create procedure sp_TempIpdRequisitionDetailServiceSelect @userid int \r\n  \r\n as \r\n select a.*, b.servname from temp_ipd_requisition_service_detail a left join service b on a.servid=b.servid where a.userid=@userid \r\n order by sn ");

            try

            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TempIpdRequisitionDetailServiceSelect", 1, "Success", "api/TempIpdRequisitionDetailServiceSelect", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_TempIpdRequisitionDetailServiceSelect", 0, e.Message, "api/TempIpdRequisitionDetailServiceSelect", 201);
            }

        }

        public void IpdRequisitionInsert()
        {
            var sb = new System.Text.StringBuilder();

            sb.Append("  ");
            // The procedure name is spelled as DropProc and the log calls expect; changing it in
            // one place breaks the drop/create pairing.
            sb.Append(" CREATE procedure sp_IpdRequisitionDetialInsert( ");
            sb.Append(" @req_no varchar(50), ");
            sb.Append(" @md_code int, ");
            sb.Append(" @qty int ");
            sb.Append("  ");
            sb.Append(" ) ");
            sb.Append("  ");
            sb.Append(" as ");
            sb.Append(" begin  ");
            sb.Append("  ");
            sb.Append(" insert into ipd_requisition_detail( ");
            sb.Append(" req_no, ");
            sb.Append(" md_code, ");
            sb.Append(" qty ");
            sb.Append(" ) ");
            sb.Append("  ");
            sb.Append(" values( ");
            sb.Append(" @req_no, ");
            sb.Append(" @md_code , ");
            sb.Append(" @qty  ");
            sb.Append("  ");
            sb.Append(" ) ");
            sb.Append(" end ");
            sb.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // The route string logged here differs from the procedure name, unlike most of the
                // create methods.
                SharedModify.PostModifyLog("sp_IpdRequisitionDetialInsert", 1, "Success", "api/IpdRequisitonForm",201);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IpdRequisitionDetialInsert", 0, ex.Message, "api/IpdRequisitonForm",201);
            }
        }
        /// <summary>
        /// Creates sp_IpdRequisitionInsertNew, which writes one header row to ipd_requisition. It
        /// is the first step that sp_IpdRequsitionPost runs.
        /// </summary>
        public void IpdRequisitionInsertNew()
        {


    var sb = new System.Text.StringBuilder();

            // @req_no and @billtime are char(11), so shorter values are padded with spaces to 11
            // characters, and @fy keeps one character. The same char(11) @req_no is used by the
            // two detail procedures, so their rows join back to this header.
            sb.Append(" create proc  sp_IpdRequisitionInsertNew \r\n @req_no char(11) , @ddate datetime, @userid int , @billtime char(11), @bedno varchar(20),  @refid int, @firm int ,\r\n @fy char(1), @ipdno int, @type varchar(6), @hospid int, @remarks varchar(200) \r\n as \r\n begin try\r\n    begin transaction \r\n insert into ipd_requisition (req_no, ddate, userid, billtime, bedno, refid, firm , fy, ipdno, type,  hospid , remarks   ) \r\n values \r\n (@req_no, @ddate, @userid, @billtime, @bedno, @refid, @firm, @fy, @ipdno, @type, @Hospid, @remarks ) \r\n  commit transaction \r\nend try \r\n begin catch \r\n  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  \r\n   select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()  \r\n   raiserror(@err_msg,16,1)  \r\n rollback transaction  \r\nend catch\r\n                              ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_IpdRequisitionInsertNew", 1, "Success", "api/IpdRequisitionInsertNew", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_IpdRequisitionInsertNew", 0, e.Message, "api/IpdRequisitionInsertNew", 201);
            }
        }

        public void IpdRequisitionDetailNew()
        {
    var sb = new System.Text.StringBuilder();

            // The insert-select copies the lines in sn order, and the delete then empties that
            // user's staging rows in the same transaction, so the lines are either moved or left
            // in place. Example: user 7 with three staged lines gets three ipd_requisition_detail
            // rows and zero staging rows. A user with no staged lines inserts and deletes nothing
            // and still commits.
            sb.Append(" create proc sp_IpdRequisitionDetailNew @req_no char(11), @userid int \r\n\r\n as \r\n begin try\r\n    begin transaction \r\n insert into ipd_requisition_detail(req_no, md_code, prodname, qty, s_price,genid ) \r\n select @req_no, md_code, prodname, qty, s_price,genid from temp_ipd_requisition_detail where userid=@userid order by sn \r\n delete from temp_ipd_requisition_detail where userid=@userid \r\n  commit transaction \r\nend try \r\n begin catch \r\n  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  \r\n   select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()  \r\n   raiserror(@err_msg,16,1)  \r\n rollback transaction  \r\nend catch\r\n                              ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_IpdRequisitionDetailNew", 1, "Success", "api/IpdRequisitionDetailNew", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_IpdRequisitionDetailNew", 0, e.Message, "api/IpdRequisitionDetailNew", 201);
            }
        }
        public void IpdRequisitionServiceDetail()
        {
    var sb = new System.Text.StringBuilder();

            // When it runs inside sp_IpdRequsitionPost, its begin/commit pair nests in the
            // caller's transaction. The inner commit only lowers the transaction count, and the
            // rows become permanent at the outer commit.
            sb.Append(" create proc sp_IpdRequisitionServiceDetail @req_no char(11), @userid int \r\n\r\n as \r\n begin try\r\n    begin transaction \r\n insert into ipd_requisition_service_detail(req_no, servid, servname, qty) \r\n select @req_no, servid, servname, qty from temp_ipd_requisition_service_detail where userid=@userid order by sn \r\n delete from temp_ipd_requisition_service_detail where userid=@userid \r\n  commit transaction \r\nend try \r\n begin catch \r\n  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  \r\n   select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()  \r\n   raiserror(@err_msg,16,1)  \r\n rollback transaction  \r\nend catch\r\n                              ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_IpdRequisitionServiceDetail", 1, "Success", "api/sp_IpdRequisitionServiceDetail", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_IpdRequisitionServiceDetail", 0, e.Message, "api/sp_IpdRequisitionServiceDetail", 201);
            }
        }
        /// <summary>
        /// Creates sp_IpdRequsitionPost, which turns one user's staged lines into a saved
        /// requisition in a single transaction.
        /// </summary>
        public void IpdRequsitionPost()
        {
            var sb = new System.Text.StringBuilder();
            // The header procedures below must already exist when this runs. T-SQL resolves EXEC
            // targets at run time, so this procedure can still be created before them. The
            // @remarks parameter here is varchar(200), the same length the header accepts.
            sb.Append(" create proc sp_IpdRequsitionPost\r\n@req_no    char(11),\r\n@ddate    datetime,\r\n@userid    int,\r\n@billtime    char(11),\r\n@bedno    varchar(20),\r\n@refid    int,\r\n@firm    int,\r\n@fy    char,\r\n@ipdno    int,\r\n@type    varchar(20),\r\n@hospid    int,\r\n@remarks varchar(200)\r\n\r\nas\r\nbegin try\r\n    begin transaction \r\n        exec sp_IpdRequisitionInsertNew @req_no, @ddate,@userid,@billtime,@bedno,@refid,@firm,@fy,@ipdno,@type,@hospid,@remarks\r\n        exec sp_IpdRequisitionDetailNew @req_no, @userid\r\n        exec sp_IpdRequisitionServiceDetail @req_no, @userid\r\n    commit transaction \r\nend try \r\n begin catch \r\n  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  \r\n   select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()  \r\n   raiserror(@err_msg,16,1)  \r\n rollback transaction  \r\nend catch ");
            // Example of a post: user 7 with two staged medicines and one staged service, posting
            // number R0000000001, ends with one header row, two detail rows and one service detail
            // row under that number, and both staging tables are empty for user 7.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_IpdRequsitionPost", 1, "Success", "api/IpdRequsitionPost", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_IpdRequsitionPost", 0, e.Message, "api/IpdRequsitionPost", 201);
            }
        }
        /// <summary>
        /// Creates sp_DeleteFromIpdRequisition, which removes one staged line chosen by userid and
        /// sn from the medicine or service staging table.
        /// </summary>
        public void DeleteFromIpdRequisition()
        {
            var sb = new System.Text.StringBuilder();

            // @types picks the table: 'service' or 'medicine'. Any other value leaves
            // @actualTableName null, and with SQL Server's default null concatenation @sql then
            // becomes null. QUOTENAME brackets the table name, and userid and sn go to
            // sp_executesql as parameters. The longest statement, for the service table, is 85
            // characters and fits nvarchar(200). The catch here rolls back first and then raises
            // the error again with its own severity and state.
            sb.Append(" \r\n                        create PROCEDURE sp_DeleteFromIpdRequisition\r\n                            @userid INT,\r\n                            @sn INT,\r\n                            @types VARCHAR(15)\r\n                        AS\r\n                        BEGIN TRY\r\n                            BEGIN TRANSACTION;\r\n                            \r\n                            DECLARE @sql NVARCHAR(200);\r\n                            DECLARE @paramDefinition NVARCHAR(100);\r\n                            DECLARE @actualTableName NVARCHAR(50);\r\n                        \r\n                            IF @types = 'service'\r\n                                SET @actualTableName = 'temp_ipd_requisition_service_detail';\r\n                            ELSE IF @types = 'medicine'\r\n                                SET @actualTableName = 'temp_ipd_requisition_detail';\r\n                          \r\n                            SET @sql = 'DELETE FROM ' + QUOTENAME(@actualTableName) + ' WHERE userid = @userid AND sn = @sn';\r\n                            SET @paramDefinition = '@userid INT, @sn INT';\r\n                        \r\n                           \r\n                            EXEC sp_executesql @sql, @paramDefinition, @userid, @sn;\r\n                        \r\n                            COMMIT TRANSACTION;\r\n                        END TRY\r\n                        BEGIN CATCH\r\n                            ROLLBACK TRANSACTION;\r\n                            DECLARE @ErrorMessage NVARCHAR(4000), @ErrorSeverity INT, @ErrorState INT;\r\n                            SELECT @ErrorMessage = ERROR_MESSAGE(), @ErrorSeverity = ERROR_SEVERITY(), @ErrorState = ERROR_STATE();\r\n                            RAISERROR (@ErrorMessage, @ErrorSeverity, @ErrorState);\r\n                        END CATCH; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DeleteFromIpdRequisition", 1, "Success", "api/DeleteFromIpdRequisition", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DeleteFromIpdRequisition", 0, e.Message, "api/DeleteFromIpdRequisition", 201);
            }
        }
        /// <summary>
        /// Creates sp_RequsitionDetailsSelect, which lists every service and medicine line of one
        /// requisition number in a single result.
        /// </summary>
        public void RequsitionDetailsSelect()
        {
            var sb = new System.Text.StringBuilder();

            // Both halves return the same seven columns: sn, req_no, particular, type, qty,
            // REFERER and generic. Services use servname and an empty generic; medicines use
            // prodname and the generic name. UNION drops rows that match in every column, and the
            // 'Service' or 'Medicine' literal keeps rows from the two tables apart. With no ORDER
            // BY, row order is not fixed.
            sb.Append("create proc sp_RequsitionDetailsSelect \r\n @req_no varchar(11)  as begin select sn,a.req_no ,servname as particular,'Service' as type,qty, c.REFERER,\r\n '' as generic from ipd_requisition_service_detail a\r\n left join ipd_requisition b on a.req_no =b.req_no\r\n left join REFERER c on b.refid = c.REFID\r\n where a.req_no=@req_no \r\n \r\n union\r\n \r\n select sn,a.req_no ,prodname as particular , 'Medicine' as type,qty ,  c.REFERER,d.GENERICNAME as generic from ipd_requisition_detail a\r\nleft join ipd_requisition b on a.req_no =b.req_no\r\n left join REFERER c on b.refid = c.REFID\r\n left join generic d on  a.genid =d.genid\r\n where a.req_no=@req_no  end\r\n\r\n                        ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_RequsitionDetailsSelect", 1, "Success", "api/RequsitionDetailsSelect", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_RequsitionDetailsSelect", 0, e.Message, "api/RequsitionDetailsSelect", 201);
            }
        }
        /// <summary>
        /// Creates sp_RequsitionMasterSelect, which returns requisition headers with the referer
        /// name and the entering user's name as [user].
        /// </summary>
        public void RequsitionMasterSelect()
        {
            var sb = new System.Text.StringBuilder();

            // @ipdno = 0 turns the ipdno test into comparing the column with itself. Example:
            // hospid 3 with ipdno 0 returns all of hospital 3's requisitions whose ipdno is not
            // null, and ipdno 42 returns only those for inpatient 42.
            sb.Append("create proc sp_RequsitionMasterSelect \r\n@hospid int,\r\n@ipdno int\r\nas\r\nbegin \r\nselect a.*,b.REFERER,c.username  as [user] from ipd_requisition a\r\nleft join referer b on a.refid=b.refid\r\nleft join userlist c on a.userid=c.userid\r\nwhere \r\na.hospid = @hospid \r\nand  a.ipdno = case when @ipdno=0 then ipdno else  @ipdno end \r\nend\r\n                                 ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_RequsitionMasterSelect", 1, "Success", "api/RequsitionMasterSelect", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_RequsitionMasterSelect", 0, e.Message, "api/RequsitionMasterSelect", 201);
            }
        }
        /// <summary>
        /// Creates sp_IpdRequisitionMedicineSelect, which returns requisition headers joined to
        /// their medicine lines for a hospital, and optionally for one inpatient.
        /// </summary>
        public void IpdRequisitionMedicineSelect()
        {
            var sb = new System.Text.StringBuilder();

            // The detail join is a LEFT JOIN, so a header with three medicine lines appears three
            // times, and a header with none appears once with null detail columns. @ipdno = 0
            // matches every non-null ipdno, as in sp_RequsitionMasterSelect.
            sb.Append("\r\ncreate proc sp_IpdRequisitionMedicineSelect\r\n@hospid  int,\r\n@ipdno  int\r\nas \r\nbegin \r\n\r\n    select  a.*, b.*,c.REFERER,d.genericname as generic from ipd_requisition a \r\n    left join ipd_requisition_detail b on a.req_no = b.req_no\r\n\tleft join referer c on a.refid=c.REFID\r\n\tleft join generic d on b.genid=d.genid \r\n    where a.hospid = @hospid and a.ipdno = case when @ipdno=0 then ipdno else  @ipdno end \r\n\r\nend   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_IpdRequisitionMedicineSelect", 1, "Success", "api/IpdRequisitionMedicineSelect", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_IpdRequisitionMedicineSelect", 0, e.Message, "api/IpdRequisitionMedicineSelect", 201);
            }
        }
        /// <summary>
        /// Creates sp_IpdRequisitionServiceSelect, the service counterpart of
        /// sp_IpdRequisitionMedicineSelect.
        /// </summary>
        public void IpdRequisitionServiceSelect()
        {
            var sb = new System.Text.StringBuilder();

            // Unlike the medicine version, the service detail join is an inner join, so headers
            // with no service lines are left out of the result, while a missing referer still only
            // gives a null REFERER.
            sb.Append("\r\ncreate proc sp_IpdRequisitionServiceSelect\r\n@hospid  int,\r\n@ipdno  int\r\nas \r\nbegin \r\n    select  a.*, b.*,c.REFERER from ipd_requisition a \r\n        left join REFERER c on a.refid = c.REFID\r\n     join ipd_requisition_service_detail b on a.req_no = b.req_no\r\n     \r\n     \r\n    where a.hospid = @hospid and a.ipdno = case when @ipdno=0 then ipdno else  @ipdno end \r\nend \r\n\r\n                                 ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_IpdRequisitionServiceSelect", 1, "Success", "api/IpdRequisitionServiceSelect", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_IpdRequisitionServiceSelect", 0, e.Message, "api/IpdRequisitionServiceSelect", 201);
            }
        }
        /// <summary>
        /// Creates sp_RequsitionDetailsSelectByHospid, which builds the same service and medicine
        /// union as sp_RequsitionDetailsSelect but picks lines by hospital and inpatient number.
        /// </summary>
        public void RequsitionDetailsSelectByHospid()
        {
    var sb = new System.Text.StringBuilder();

            // The WHERE clause tests columns of the left-joined header b, so a line whose req_no
            // has no header row fails the test and is dropped, as if the join were inner. @ipdno =
            // 0 matches every header with a non-null ipdno for the hospital.
            sb.Append(" create proc sp_RequsitionDetailsSelectByHospid @hospid int, @ipdno int\r\n as \r\n begin \r\n select sn,a.req_no ,servname as particular,'Service' as type,qty, c.REFERER,\r\n '' as generic from ipd_requisition_service_detail a\r\n left join ipd_requisition b on a.req_no =b.req_no\r\n left join REFERER c on b.refid = c.REFID\r\n where b.hospid=@hospid and b.ipdno=case when @ipdno=0 then b.ipdno else @ipdno end\r\n union\r\n select sn,a.req_no ,prodname as particular , 'Medicine' as type,qty ,  c.REFERER,d.GENERICNAME as generic from ipd_requisition_detail a\r\nleft join ipd_requisition b on a.req_no =b.req_no\r\n left join REFERER c on b.refid = c.REFID\r\n left join generic d on  a.genid =d.genid\r\n  where b.hospid=@hospid and b.ipdno=case when @ipdno=0 then b.ipdno else @ipdno end\r\n end ");

            try

            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_RequsitionDetailsSelectByHospid", 1, "Success", "api/RequsitionDetailsSelectByHospid", 201);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_RequsitionDetailsSelectByHospid", 0, e.Message, "api/RequsitionDetailsSelectByHospid", 201);
            }

        }
    }
}
