/*
 * Builds SQL Server schema changes and stored procedures for the member table and sends each SQL
 * text through DapperHelper.ExecuteSqlStatement. Exceptions are written to the console instead of
 * being rethrown. Some methods add member columns, create and seed country and Province, and link
 * district to Province. The others create the insert, update, search, list and report procedures
 * and record each outcome through PostModifyLog. CREATE PROCEDURE fails when the name already
 * exists, so DropProc must run first on a database that already has these procedures.
 * CountryCreate must precede ProvinceCreate, which must precede AlterDistrict, and the
 * column-adding methods must precede MemberInsert and MemberUpdate, whose SQL names pcode, nid,
 * patient_source and cont_phone.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Text;
using static belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.OrganizationMemberMaster
{
    /// <summary>
    /// Has no fields: every method builds its own StringBuilder, so the methods share nothing but
    /// the database they change.
    /// </summary>
    public class MemberSetupModify
    {
        /// <summary>
        /// Drops the seven procedures that the create methods below make, one guarded statement at
        /// a time. Each drop has its own try/catch, so if one fails, its message is printed and the
        /// remaining drops still run. Unlike the create methods, it posts nothing through
        /// PostModifyLog.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // LIKE with a wildcard on both sides is true for any procedure whose name contains
            // this text, not only the exact name. The DROP inside still names the exact procedure.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_Member_Insert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_Member_Insert  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                // Exceptions are only printed and the method returns normally, so a caller cannot
                // tell from the return whether a drop failed.
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the builder before the next statement is appended; without it the
            // second batch would carry the first drop's text as well.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_Member_Update%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_Member_Update  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_memberSearchall%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_memberSearchall  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MemberSetupList%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MemberSetupList  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MemberSetupReportDbClick%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MemberSetupReportDbClick  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // This substring test is also true while sp_MemberSetupReportDbClick exists. That
            // procedure is dropped in the step just before this one, so once it is gone the test
            // depends only on sp_MemberSetupReport.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MemberSetupReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MemberSetupReport  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SubMemberSetupList%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SubMemberSetupList  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds an int pcode column to member. ALTER TABLE ADD raises an error when the column
        /// already exists, so on a second run the message is printed and nothing changes. No log
        /// entry is posted either way.
        /// </summary>
        public void AlterMember()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" alter table member ");
            sb.Append(" add pcode int");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds nid and patient_source in one statement, with the comma letting a single ADD carry
        /// both columns. If either column already exists, the whole statement fails and neither is
        /// added by this call.
        /// </summary>
        public void MemberAlter()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" alter table member ");
            sb.Append(" add nid varchar(50),");
            sb.Append(" patient_source varchar(50)");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds cont_phone, which both sp_Member_Insert and sp_Member_Update read or write, so it
        /// has to exist before those procedures are created.
        /// </summary>
        public void AlterMemberContact()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" alter table member ");
            sb.Append(" ADD  cont_phone  VARCHAR (50) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates country and seeds two rows in the same batch, giving ids 1 and 2 explicitly
        /// rather than through an identity column. Province rows point at these ids, and a second
        /// run fails at the CREATE TABLE because the table exists.
        /// </summary>
        public void CountryCreate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create table country(
                        country_id int primary key,
                        country varchar(50)
                        ); 

                    insert into country values (1,'Nepal')
                    insert into country values (2,'India')");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// The foreign key to country(country_id) makes this fail unless CountryCreate has already
        /// run. All seven seeded rows use country_id 1, the first row CountryCreate inserts.
        /// </summary>
        public void ProvinceCreate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create  table Province(
                        province_id int primary key,
                        province varchar(50),
                        country_id int foreign key references country(country_id)
                        );
                        
                        insert into Province values (1,'Koshi',1)
                        insert into Province values (2,'Madhesh Pradesh',1)
                        insert into Province values (3,'Bagmati',1)
                        insert into Province values (4,'Gandaki',1)
                        insert into Province values (5,'Lumbini',1)
                        insert into Province values (6,'Karnali',1)
                        insert into Province values (7,'Sudurpaschim',1) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds a nullable province_id to the existing district table with a foreign key to
        /// Province. Existing districts get NULL, which the key allows. sp_MemberSetupList reaches
        /// Province through this column, so it must exist before that procedure is created.
        /// </summary>
        public void AlterDistrict()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" alter table district
                        add province_id int  foreign key references Province(province_id) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void MemberInsert()
        {
            StringBuilder sb = new StringBuilder();

            // Non-member rows (@member = 0) continue from the highest hospid among non-member rows
            // whose policyid is empty or NULL. Member rows continue from the highest hospid among
            // member rows. When nothing matches, MAX gives NULL and ISNULL supplies the start
            // value, so the first non-member gets 11001 and the first member 2710001. If the
            // largest member hospid is 2710040, the next member gets 2710041.
            sb.Append(@"  create procedure sp_Member_Insert(  
   	@DDATE datetime ,  
   	@ORGID int ,  
   	@HOSPID int  , 
   	@DPTID int ,  
   	@PNAME varchar(50) , 
   	@CONTACT varchar(50) ,  
   	@ADDRESS varchar(50) ,  
   	@SEX varchar(10) ,  
   	@RELATION varchar(50) ,  
   	@TELEPHONE varchar(50) ,  
   	@CREDIT bit ,  
   	@LOCKED bit ,  
   	@WITHHELD bit ,  
   	@CRLIMIT numeric(16, 4) ,  
   	@P_TYPE varchar(10) ,  
   	@M_TYPE varchar(1) ,  
   	@PID int ,  
   	@DOB datetime ,  
   	@REMARKS varchar(50) ,  
   	@MEMBER bit ,  
   	@hospid1 int ,   
   	@firm int ,  
   	@ac_code int ,  
   	@payfrom varchar(15) ,  
   	@MartialStatus varchar(7) ,  
   	@Occupation varchar(25) ,  
   	@email varchar(50) ,  
   	@dis_id tinyint ,  
   	@regno varchar(20) ,  
   	@discount_id int ,  
   	@nagar_vdc_id int ,  
   	@ethinic_code int ,  
   	@wardno varchar(3) ,  
   	@member_name_id int ,  
   	@army_type_id int ,  
   	@rank_id int ,  
   	@pension_id int ,  
   	@units_id int ,  
   	@relation_id int ,  
   	@soilder varchar(20) ,  
   	@policyid varchar(30) ,  
   	@patient_type varchar(20) ,  
   	@ref_code varchar(20) ,  
   	@claim_code int ,  
   	@print_card bit ,  
   	@rem_balance numeric(12, 2) ,  
   	@baby bit ,  
   	@ssf bit,  
   	@pcode varchar(20) , 
 	    @nid varchar(50), 
 	    @patient_source varchar(50), 
      @cont_phone varchar(50)
   )  
    as  
    begin   
    	begin try   
   		begin transaction   
   
   DECLARE @max_hospid INT

   IF @member = 0
   BEGIN
       SELECT @max_hospid = ISNULL(MAX(hospid), 11000) + 1
       FROM member
       WHERE member = @member   AND (policyid = '' OR policyid IS NULL);
   END
   ELSE
   BEGIN
       SELECT @max_hospid = ISNULL(MAX(hospid), 2710000) + 1
       FROM member
       WHERE member = @member;
   END

   insert into MEMBER (  
     
   	DDATE  ,  
   	ORGID  ,  
   	HOSPID   ,  
   	DPTID  ,  
   	PNAME  ,  
   	CONTACT  ,  
   	ADDRESS  ,  
   	SEX  ,  
   	RELATION  ,  
   	TELEPHONE  ,  
   	CREDIT  ,  
   	LOCKED ,  
   	WITHHELD  ,  
   	CRLIMIT ,  
   	P_TYPE  ,  
   	M_TYPE  ,  
   	PID  ,  
   	DOB  ,  
   	REMARKS  ,  
   	MEMBER  ,  
   	hospid1  ,  
   	firm  ,  
   	ac_code  ,  
   	payfrom  ,  
   	MartialStatus  ,  
   	Occupation  ,  
   	email  ,  
   	dis_id  ,  
   	regno  ,  
   	discount_id  ,  
   	nagar_vdc_id  ,  
   	ethinic_code  ,  
   	wardno  ,  
   	member_name_id  ,  
   	army_type_id  ,  
   	rank_id  ,  
   	pension_id  ,  
   	units_id  ,  
   	relation_id  ,  
   	soilder  ,  
   	policyid  ,  
   	patient_type  ,  
   	ref_code  ,  
   	claim_code  ,  
   	print_card  ,  
   	rem_balance  ,  
   	baby ,  
   	ssf,  
   	pcode , 
 	    nid , 
 	    patient_source,  
      cont_phone 
   )  
     
   values(  
   	@DDATE  ,  
   	@ORGID  ,  
   	@max_hospid   ,  
   	@DPTID  ,  
   	upper(@PNAME)  ,    
   	@CONTACT  ,  
   	@ADDRESS  ,  
   	@SEX  ,  
   	@RELATION  ,  
   	@TELEPHONE  ,  
   	@CREDIT  ,  
   	@LOCKED ,  
   	@WITHHELD  ,  
   	@CRLIMIT ,  
   	@P_TYPE  ,  
   	@M_TYPE  ,  
   	@PID  ,  
   	@DOB  ,  
   	@REMARKS  ,  
   	@MEMBER  ,  
   	@hospid1  ,  
   	@firm  ,  
   	@ac_code  ,  
   	@payfrom  ,  
   	@MartialStatus  ,  
   	@Occupation  ,  
   	@email  ,  
   	@dis_id  ,  
   	@regno  ,  
   	@discount_id  ,  
   	@nagar_vdc_id  ,  
   	@ethinic_code  ,  
   	@wardno  ,  
   	@member_name_id  ,  
   	@army_type_id  ,  
   	@rank_id  ,  
   	@pension_id  ,  
   	@units_id  ,  
   	@relation_id  ,  
   	@soilder  ,  
   	@policyid  ,  
   	@patient_type  ,  
   	@ref_code  ,  
   	@claim_code  ,  
   	@print_card  ,  
   	@rem_balance  ,  
   	@baby,  
   	@ssf,  
   	@pcode  , 
 	    @nid , 
 	    @patient_source,@cont_phone  
   )  
   		commit transaction  
     SELECT * FROM MEMBER WHERE HOSPID = @max_hospid  
   	end try  
   	begin catch  
     
     
       declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  
     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   
     
       raiserror(@err_msg,16,1)  
     
   		 rollback transaction  
   	end catch  
   end  
     ");
            // Success is recorded with status 1 and the text Success. An exception is printed and
            // recorded with status 0 and its message. The last argument is the same fixed value
            // every procedure method here passes.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                PostModifyLog("sp_Member_Insert", 1, "Success", "api/MemberInsert",313);
            }
            catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_Member_Insert", 0, ex.Message, "api/MemberInsert", 313);
            }
        }

        public void MemberUpdate()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(@"  ");

            // The parameter list matches sp_Member_Insert's one for one, so a caller can bind the
            // same set of values for either procedure.
            sb.Append(@"    create procedure sp_Member_Update(  ");
            sb.Append(@"      ");
            sb.Append(@"    	@DDATE datetime ,  ");
            sb.Append(@"    	@ORGID int ,  ");
            sb.Append(@"    	@HOSPID int  ,  ");
            sb.Append(@"    	@DPTID int ,  ");
            sb.Append(@"    	@PNAME varchar(50) ,  ");
            sb.Append(@"    	@CONTACT varchar(50) ,  ");
            sb.Append(@"    	@ADDRESS varchar(50) ,  ");
            sb.Append(@"    	@SEX varchar(10) ,  ");
            sb.Append(@"    	@RELATION varchar(50) ,  ");
            sb.Append(@"    	@TELEPHONE varchar(50) ,  ");
            sb.Append(@"    	@CREDIT bit ,  ");
            sb.Append(@"    	@LOCKED bit ,  ");
            sb.Append(@"    	@WITHHELD bit ,  ");
            sb.Append(@"    	@CRLIMIT numeric(16, 4) ,  ");
            sb.Append(@"    	@P_TYPE varchar(10) ,  ");
            sb.Append(@"    	@M_TYPE varchar(1) ,  ");
            sb.Append(@"    	@PID int ,  ");
            sb.Append(@"    	@DOB datetime ,  ");
            sb.Append(@"    	@REMARKS varchar(50) ,  ");
            sb.Append(@"    	@MEMBER bit ,  ");
            sb.Append(@"    	@hospid1 int ,  ");
            sb.Append(@"    	@firm int ,  ");
            sb.Append(@"    	@ac_code int ,  ");
            sb.Append(@"    	@payfrom varchar(15) ,  ");
            sb.Append(@"    	@MartialStatus varchar(7) ,  ");
            sb.Append(@"    	@Occupation varchar(25) ,  ");
            sb.Append(@"    	@email varchar(50) ,  ");
            sb.Append(@"    	@dis_id tinyint ,  ");
            sb.Append(@"    	@regno varchar(20) ,  ");
            sb.Append(@"    	@discount_id int ,  ");
            sb.Append(@"    	@nagar_vdc_id int ,  ");
            sb.Append(@"    	@ethinic_code int ,  ");
            sb.Append(@"    	@wardno varchar(3) ,  ");
            sb.Append(@"    	@member_name_id int ,  ");
            sb.Append(@"    	@army_type_id int ,  ");
            sb.Append(@"    	@rank_id int ,  ");
            sb.Append(@"    	@pension_id int ,  ");
            sb.Append(@"    	@units_id int ,  ");
            sb.Append(@"    	@relation_id int ,  ");
            sb.Append(@"    	@soilder varchar(20) ,  ");
            sb.Append(@"    	@policyid varchar(30) ,  ");
            sb.Append(@"    	@patient_type varchar(20) ,  ");
            sb.Append(@"    	@ref_code varchar(20) ,  ");
            sb.Append(@"    	@claim_code int ,  ");
            sb.Append(@"    	@print_card bit ,  ");
            sb.Append(@"    	@rem_balance numeric(12, 2) ,  ");
            sb.Append(@"    	@baby bit ,  ");
            sb.Append(@"    	@ssf bit,  ");
            sb.Append(@"    	@pcode varchar(20) , ");
            sb.Append(@" 	    @nid varchar(50), ");
            sb.Append(@" 	    @patient_source varchar(50), ");
            sb.Append(@"      @cont_phone varchar(50)");
            sb.Append(@"    )  ");
            sb.Append(@"     as  ");
            sb.Append(@"     begin   ");
            sb.Append(@"     	begin try   ");
            sb.Append(@"    		begin transaction    ");
            // As in sp_Member_Insert, the update runs in an explicit transaction. An error is
            // re-raised at severity 16 with its original message before the rollback.
            sb.Append(@"    update Member  ");
            sb.Append(@"    set  ");
            sb.Append(@"      ");
            sb.Append(@"      ");
            sb.Append(@"    	DDATE =@DDATE  ,  ");
            sb.Append(@"    	ORGID =@ORGID ,  ");
            sb.Append(@"    	DPTID =@DPTID ,  ");
            // Unlike sp_Member_Insert, the name is stored exactly as passed, without upper().
            sb.Append(@"    	PNAME =@PNAME ,  ");
            sb.Append(@"    	CONTACT =@CONTACT ,  ");
            sb.Append(@"    	ADDRESS =@ADDRESS ,  ");
            sb.Append(@"    	SEX  =@SEX,  ");
            sb.Append(@"    	RELATION =@RELATION ,  ");
            sb.Append(@"    	TELEPHONE=@TELEPHONE  ,  ");
            sb.Append(@"    	CREDIT  =@CREDIT,  ");
            sb.Append(@"    	LOCKED =@LOCKED,  ");
            sb.Append(@"    	WITHHELD=@WITHHELD  ,  ");
            sb.Append(@"    	CRLIMIT =@CRLIMIT,  ");
            sb.Append(@"    	P_TYPE  =@P_TYPE,  ");
            sb.Append(@"    	M_TYPE  =@M_TYPE,  ");
            sb.Append(@"    	PID  =@PID,  ");
            sb.Append(@"    	DOB  =@DOB,  ");
            sb.Append(@"    	REMARKS=@REMARKS  ,  ");
            sb.Append(@"    	MEMBER =@MEMBER ,  ");
            sb.Append(@"    	hospid1=@hospid1  ,  ");
            sb.Append(@"    	firm  =@firm,  ");
            sb.Append(@"    	ac_code=@ac_code  ,  ");
            sb.Append(@"    	payfrom =@payfrom ,  ");
            sb.Append(@"    	MartialStatus=@MartialStatus  ,  ");
            sb.Append(@"    	Occupation  =@Occupation,  ");
            sb.Append(@"    	email  =@email,  ");
            sb.Append(@"    	dis_id =@dis_id ,  ");
            sb.Append(@"    	regno  =@regno,  ");
            sb.Append(@"    	discount_id =@discount_id ,  ");
            sb.Append(@"    	nagar_vdc_id=@nagar_vdc_id  ,  ");
            sb.Append(@"    	ethinic_code=@ethinic_code  ,  ");
            sb.Append(@"    	wardno  =@wardno,  ");
            sb.Append(@"    	member_name_id=@member_name_id  ,  ");
            sb.Append(@"    	army_type_id  =@army_type_id,  ");
            sb.Append(@"    	rank_id  =@rank_id,  ");
            sb.Append(@"    	pension_id=@pension_id  ,  ");
            sb.Append(@"    	units_id =@units_id ,  ");
            sb.Append(@"    	relation_id=@relation_id  ,  ");
            sb.Append(@"    	soilder  =@soilder,  ");
            sb.Append(@"    	policyid  =@policyid,  ");
            sb.Append(@"    	patient_type=@patient_type  ,  ");
            sb.Append(@"    	ref_code  =@ref_code,  ");
            sb.Append(@"    	claim_code=@claim_code  ,  ");
            sb.Append(@"    	print_card=@print_card  ,  ");
            sb.Append(@"    	rem_balance=@rem_balance  ,  ");
            sb.Append(@"    	baby =@baby,  ");
            sb.Append(@"    	ssf=@ssf,  ");
            sb.Append(@"    	pcode=@pcode , ");
            sb.Append(@" 	    nid= @nid, ");
            sb.Append(@" 	    patient_source =@patient_source, ");
            sb.Append(@"      cont_phone=@cont_phone");
            sb.Append(@"  ");
            sb.Append(@"    where   ");
            sb.Append(@"       HOSPID=@HOSPID    ");
            sb.Append(@"      ");
            sb.Append(@"    		commit transaction  ");
            sb.Append(@"    	end try  ");
            sb.Append(@"    	begin catch  ");
            sb.Append(@"      ");
            sb.Append(@"      ");
            sb.Append(@"        declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            sb.Append(@"      select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            sb.Append(@"      ");
            sb.Append(@"        raiserror(@err_msg,16,1)  ");
            sb.Append(@"      ");
            sb.Append(@"    		 rollback transaction  ");
            sb.Append(@"    	end catch  ");
            sb.Append(@"    end  ");
            sb.Append(@"  ");
            sb.Append(@"  ");
            sb.Append(@"  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                PostModifyLog("sp_Member_Update", 1, "Success", "api/MemberUpdate",313);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_Member_Update", 0, ex.Message, "api/MemberUpdate", 313);
            }
        }

        /// <summary>
        /// Creates sp_memberSearchall, a filtered member search returning one page at a time.
        /// Matching rows are numbered by name, and only the numbers inside the requested page are
        /// kept.
        /// </summary>
        public void MemberGetByPagination()
        {
            StringBuilder sb = new StringBuilder();
            // CREATE PROCEDURE must begin its own batch in SQL Server, so this text is sent on its
            // own and cannot be appended to another method's statements.
            sb.Append(@" CREATE procedure sp_memberSearchall ");
            sb.Append(@" 	@search varchar(100), ");
            sb.Append(@" 	@add as varchar(50), ");
            sb.Append(@" 	@tel as varchar(20) , ");
            sb.Append(@" 	@mtype as varchar(10), ");
            sb.Append(@" 	@member as bit, ");
            sb.Append(@" 	@baby as bit, ");
            sb.Append(@" 	@firm int, ");
            sb.Append(@"     @accode int, ");
            sb.Append(@" 	@insurance as bit, ");
            sb.Append(@" 	@ssf as bit, ");
            sb.Append(@"  ");
            // Both paging parameters have defaults, so a call that omits them gets the first 100
            // matching rows.
            sb.Append(@"     @pageNumber int = 1,  ");
            sb.Append(@"     @pageSize int = 100 ");
            sb.Append(@"  AS ");
            sb.Append(@"  BEGIN  ");
            // Example: page 3 with size 100 gives startIndex 200 and endIndex 300, and the outer
            // filter keeps RowNumber 201 to 300. RowNumber starts at 1, so page 1 covers rows 1 to
            // 100.
            sb.Append(@"     DECLARE @startIndex INT = (@pageNumber - 1) * @pageSize; ");
            sb.Append(@"     DECLARE @endIndex INT = @startIndex + @pageSize; ");
            // The outer query returns RowNumber and the member columns only. Of the joined tables,
            // just ORGANIZ is read, for the insurance filter.
            sb.Append(@" select * from  ");
            // Rows that share a pname have no fixed order among themselves, so their RowNumber can
            // differ between calls. A member with several PatientFileNo rows appears once per row,
            // and each copy takes a number.
            sb.Append(@" (select ROW_NUMBER() OVER (ORDER BY a.pname) AS RowNumber,a.* from member a ");
            sb.Append(@" left join discount_name b  on a.discount_id=b.discount_id left join PatientFileNo c  on a.hospid=c.hospid ");
            sb.Append(@"     LEFT JOIN District d on A.dis_id=d.Dis_id  left join nagar_vdc e on A.nagar_vdc_id=e.sn ");
            sb.Append(@" 	left join ORGANIZ f on a.ORGID=f.ORGID ");
            sb.Append(@" where  ");
            // The search text may appear anywhere in hospid, the name or policyid. An empty
            // @search becomes the pattern '%%' and matches every row. A NULL @search makes each
            // pattern NULL, so no row matches.
            sb.Append(@" (a.hospid like  '%' + @search + '%'  OR a.PNAME LIKE '%' + @search + '%' or isnull(a.policyid,'') LIKE '%' + @search + '%')  ");
            // For the text filters, an empty string means no filter: the column is compared with
            // itself. A NULL column is read as an empty string, so such rows still match.
            sb.Append(@" and ( isnull(a.[ADDRESS],'') like case when @add='' then isnull(a.[ADDRESS],'') else '%'+ @add +'%' end  ) ");
            sb.Append(@" and (isnull(a.TELEPHONE,'') like case when @tel='' then isnull(a.TELEPHONE,'') else '%'+@tel+'%' end ) ");
            sb.Append(@" and (isnull(a.M_TYPE,'') like case when @mtype='' then isnull(a.M_TYPE,'') else '%'+@mtype+'%' end ) ");
            // For the bit flags and for firm and ac_code, zero means no filter, and the column is
            // compared with itself. A flag set to 1 keeps only rows whose column is 1, so these
            // filters can narrow to 1 but not to 0. MEMBER, firm and ssf are not wrapped in
            // isnull, so a NULL there fails the comparison even when the filter is off.
            sb.Append(@" and (a.MEMBER like case when @member=0 then a.MEMBER else @member end ) ");
            sb.Append(@" and (isnull(a.baby,0) like case when @baby=0 then isnull(a.baby,0) else @baby end ) ");
            sb.Append(@" and (a.firm like case when @firm=0 then a.firm else @firm end ) ");
            sb.Append(@" and (isnull(a.ac_code,0) like case when @accode=0 then isnull(a.ac_code,0) else @accode end) ");
            // f comes from a LEFT JOIN, so members with no matching ORGANIZ row have f.insurance
            // set to NULL, which is read as 0 here.
            sb.Append(@" and (isnull(f.insurance,0) like case when @insurance=0 then isnull(f.insurance,0) else @insurance end) ");
            sb.Append(@" and (a.ssf like case when @ssf=0 then a.ssf else @ssf end) ");
            sb.Append(@"  ");
            sb.Append(@" ) as P ");
            // Paging is applied after filtering and numbering, so the page bounds count matching
            // rows only.
            sb.Append(@" WHERE RowNumber > @startIndex AND RowNumber <= @endIndex ");
            sb.Append(@" end ");
            sb.Append(@"  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                PostModifyLog("sp_memberSearchall", 1, "Success", "api/MemberSearchAll",313);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_memberSearchall", 0, ex.Message, "api/MemberSearchAll", 313);
            }
        }

        public void MemberGet()
        {
            StringBuilder sb = new StringBuilder();

            // new_ref_code puts the organisation's ref_code in front of the member's ref_code
            // left-padded with zeros to four characters: 'AB' and '7' give 'AB' + '000' + '7' =
            // 'AB0007'. A NULL on either side makes it NULL. REPLICATE returns NULL for a negative
            // count, so a member code longer than four characters also yields NULL. Since 0=0
            // always holds, the orgid test compares the column with itself and only drops rows
            // whose orgid is NULL. TOP 100 has no ORDER BY, so which rows are returned is not
            // fixed.
            sb.Append(@"  create proc sp_MemberSetupList @m_type VARCHAR(1),@search varchar(50) 
                           AS 
                           select top 100 CAST( b.ref_code+ REPLICATE('0',4-len( a.ref_code))+a.ref_code AS VARCHAR(100)) as new_ref_code,
                           k.country,j.province,h.detail as district ,g.nagar_vdc, i.ethinics ,
                           f.pname as parentname ,
                           A.*,B.ORGNAME, c.department, 
                           d.particular, e.bs_date, b.insurance, b.ref_code as org_ref_code from member A  
                           left join ORGANIZ B on a.orgid=b.orgid left join empdept c on a.dptid=c.dptid left join ac_code d on a.ac_code=d.ac_code  
                           left join calendar e on a.exp_date=e.ad_date left join member f on a.pid=f.hospid  
                           left join nagar_vdc g on a.nagar_vdc_id=g.sn  
                           left join district h on h.dis_id=g.dis_id  
                           left join ethinics i on a.ethinic_code=i.sn 
                           left join Province j on j.province_id=h.province_id
                          left join country k on k.country_id=j.country_id
                           where  a.orgid= case when 0=0 then a.orgid else 0 end   and a.member=1 and A.M_TYPE=@m_type and (a.pname like '%'+@search+'%' or a.hospid like '%'+@search+'%')
                           ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                PostModifyLog("sp_MemberSetupList", 1, "Success", "api/Catalogue/MemberSetupList",313);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_MemberSetupList", 0, ex.Message, "api/Catalogue/MemberSetupList", 313);
            }
        }

        public void Dbclickreport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_MemberSetupReportDbClick @hospid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(@"  select a.hospid, a.pname, a.orgid, b.orgname, a.dptid, d.department, c.bs_date  ");
            sb.Append(@"  from member a  ");
            sb.Append(@"  left join organiz b on a.orgid=b.orgid  ");
            sb.Append(@"  left join calendar c on a.exp_date=c.ad_date  ");
            sb.Append(@"  left join empdept d on a.dptid=d.dptid  ");
            sb.Append(@"  where a.hospid=@hospid  ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                PostModifyLog("sp_MemberSetupReportDbClick", 1, "Success", "api/MemberSetup/DbClickReport",313);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_MemberSetupReportDbClick", 0, ex.Message, "api/MemberSetup/DbClickReport", 313);
            }
        }

        /// <summary>
        /// Creates sp_MemberSetupReport, which lists member rows with member = 1 grouped by
        /// organisation so that each P row is followed by the C rows linked to it.
        /// </summary>
        public void Report()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" CREATE proc sp_MemberSetupReport ");
            sb.Append(@" as ");
            sb.Append(@" begin ");
            // id is hospid for a P row and pid for a C row, so a C row whose pid equals a P row's
            // hospid shares its id. The name goes to pname for P rows and to CPNAME for C rows,
            // and hospid is filled, as varchar, only for C rows. Rows of any other m_type get NULL
            // in all three.
            sb.Append(@"     SELECT  b.orgname, B.orgid, case when m_type='P' then hospid else pid end as id , cast((case when m_type='C' then a.hospid end)as varchar) as hospid,  ");
            sb.Append(@" 	CASE when  m_type='P' then a.pname end as pname,CASE when  m_type='C' then A.PNAME end AS CPNAME,  m_type ");
            sb.Append(@"     FROM member A ");
            // Because the join is inner, member rows whose orgid has no organiz row are left out.
            // The member = 1 test in the ON clause filters rows just as a WHERE would.
            sb.Append(@"     INNER JOIN organiz B ON A.orgid = B.orgid and a.member=1  ");
            // Sorting by orgid, then id, then m_type descending puts 'P' before 'C' within one id.
            // Example: a P row with hospid 2710005 and two C rows with pid 2710005 all sort under
            // id 2710005, with the P row first.
            sb.Append(@" 	order by b.orgid, id , a.m_type desc  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                PostModifyLog("sp_MemberSetupReport", 1, "Success", "api/MemberSetup/CrystalReport",313);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_MemberSetupReport", 0, ex.Message, "api/MemberSetup/CrystalReport", 313);
            }
        }

        /// <summary>
        /// Creates sp_SubMemberSetupList, which returns every row with member = 1 and the given
        /// M_TYPE, with no row limit. Each row includes the organisation name, department and
        /// account particular. pmember is the name of the member whose hospid equals this row's
        /// pid, or NULL when there is none.
        /// </summary>
        public void SubMemberList()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" Create proc sp_SubMemberSetupList @m_type varchar(1) ");
            sb.Append(" as ");
            sb.Append(" select A.*,B.ORGNAME,c.pname as pmember, d.department, e.particular from member A left join ORGANIZ B on a.orgid=b.orgid  ");
            sb.Append(@"  left join member c on a.pid=c.hospid left join empdept d on a.dptid=d.dptid left join ac_code e on a.ac_code=e.ac_code where a.member=1 and A.M_TYPE=@m_type ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                PostModifyLog("sp_SubMemberSetupList", 1, "Success", "api/Catalogue/SubMemberSetupList",313);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_SubMemberSetupList", 0, ex.Message, "api/Catalogue/SubMemberSetupList", 313);
            }
        }
    }
}
