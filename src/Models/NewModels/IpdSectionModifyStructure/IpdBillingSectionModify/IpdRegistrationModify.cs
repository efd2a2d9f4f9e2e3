/*
 * Installs stored procedures for inpatient registration and lookup. Each method builds T-SQL text
 * and runs it through DapperHelper.ExecuteSqlStatement. DropProc removes the six procedures that
 * the create methods install, so it has to run before them, because CREATE PROCEDURE fails when
 * the name is already taken. Each create method reports success or the error message through
 * SharedModify.PostModifyLog, while DropProc and AlterInpatient only write errors to the console.
 * Errors from the executed scripts are caught inside each method. At run time
 * sp_IpdInsuranceInsert executes sp_IpdRegistrationInsert, which in turn executes sp_Member_Insert
 * and sp_InpatientInsert, so all of them must exist before a registration is made.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdBillingSectionModify
{
    public class IpdRegistrationModify
    {
        /// <summary>
        /// Sends one conditional drop per procedure, each with its own try, so a failed drop does
        /// not stop the drops after it. Every block follows the same shape: check sys.procedures,
        /// drop if found, catch and print.
        /// </summary>
        public void DropProc()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            //Bedrack List Select Start

            v_sqlScript.Append(" if exists (select name from sys.procedures ");
            // The name test is a LIKE pattern with % on both sides, so it is true for any
            // procedure name that contains this text.
            v_sqlScript.Append(" where (name like '%sp_BedrackListSelect%' ) ");
            v_sqlScript.Append(" ) ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" drop proc sp_BedrackListSelect   ");
            v_sqlScript.Append(" end ");

            // A failure such as a lost connection or a missing permission is written to the
            // console and swallowed, and the next drop still runs. Nothing goes to PostModifyLog
            // here.
            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            //Refererr Select Wef Referal Start

            v_sqlScript.Clear();
            v_sqlScript.Append(" if exists (select name from sys.procedures ");
            v_sqlScript.Append(" where (name like '%sp_RefererSelectIpdReg%' ) ");
            v_sqlScript.Append(" ) ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" drop proc sp_RefererSelectIpdReg   ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            //IpdRegistration Insert Drop Start

            v_sqlScript.Clear();
            v_sqlScript.Append(" if exists (select name from sys.procedures ");
            v_sqlScript.Append(" where (name like '%sp_IpdRegistrationInsert%' ) ");
            v_sqlScript.Append(" ) ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" drop proc sp_IpdRegistrationInsert  ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            //InpatientSelect Wef Register Date Range Drop Start 

            v_sqlScript.Clear();
            v_sqlScript.Append(" if exists (select name from sys.procedures ");
            v_sqlScript.Append(" where (name like '%sp_InpatientSelectByDateRange%' ) ");
            v_sqlScript.Append(" ) ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" drop proc sp_InpatientSelectByDateRange  ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            //sp_DischargedInpatientSelectByDateRange Drop Start 

            v_sqlScript.Clear();
            v_sqlScript.Append(" if exists (select name from sys.procedures ");
            v_sqlScript.Append(" where (name like '%sp_DischargedInpatientSelectByDateRange%' ) ");
            v_sqlScript.Append(" ) ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" drop proc sp_DischargedInpatientSelectByDateRange  ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            //IpdInsuranceInsert Drop Start

            v_sqlScript.Clear();
            v_sqlScript.Append(" if exists (select name from sys.procedures ");
            v_sqlScript.Append(" where (name like '%sp_IpdInsuranceInsert%' ) ");
            v_sqlScript.Append(" ) ");
            v_sqlScript.Append(" begin ");
            v_sqlScript.Append(" drop proc sp_IpdInsuranceInsert  ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }

        public void BedrackListSelect()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            v_sqlScript.Append(" CREATE  procedure sp_BedrackListSelect @search varchar(50) ");
            v_sqlScript.Append(" as ");
            v_sqlScript.Append(" begin ");
            // book is 'Y' when a bedrack row with the same bed number has booked = 1, and NULL
            // otherwise.
            v_sqlScript.Append(" select a.*, b.particular, d.pname, e.bs_date, (select 'Y' from bedrack where a.bedno=bedno and booked=1 ) as book  ");
            v_sqlScript.Append("  from  ");
            v_sqlScript.Append("  bedrack a left join ward b on a.wardno=b.wardno  ");
            v_sqlScript.Append("  left join inpatient c on a.ipdno=c.ipdno  ");
            v_sqlScript.Append("  left join member d on c.hospid=d.hospid  ");
            // The calendar join applies only when ipdno > 0, so a bed without an admission gets a
            // NULL bs_date. An empty @search matches every bed. Under SQL Server's default null
            // concatenation, a NULL @search makes the whole pattern NULL, and then no row matches.
            v_sqlScript.Append("  left join calendar e on a.admitdate=e.ad_date and a.ipdno>0 where  a.remarkstype='Vacant' and a.bedno like '%'+@search+'%'  ");
            v_sqlScript.Append("  order by b.wardno, a.bedno  ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
                // The arguments are the procedure name, status 1 for success or 0 for failure, the
                // message, an API route and a fixed number. The route and the number are the same
                // in both branches.
                SharedModifyStructure.SharedModify.PostModifyLog("sp_BedrackListSelect", 1, "Success", "api/IpdRegistration/bedrack/ViewData", 152);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_BedrackListSelect", 0, ex.Message, "api/IpdRegistration/bedrack/ViewData", 152);
            }
        }

        /// <summary>
        /// Adds a patno varchar(20) column to inpatient. A second run fails because the column
        /// already exists. That error is only printed to the console, so calling this on every
        /// start does not stop the caller.
        /// </summary>
        public void AlterInpatient()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            v_sqlScript.Append(" alter table inpatient ");
            v_sqlScript.Append(" add patno varchar(20) ");

            try
            {
                // No PostModifyLog call follows, so a change to this table leaves no log entry
                // either way.
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }


        public void RefererSelect()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            //Refer Select Wef Referal 

            v_sqlScript.Append("  CREATE procedure sp_RefererSelectIpdReg @search varchar(50) ");
            v_sqlScript.Append("  as ");
            v_sqlScript.Append("  begin ");
            // With nolock, the reads do not wait for writers' locks and may return uncommitted
            // rows.
            v_sqlScript.Append("  select a.*, b.detail from referer a with (nolock) left join speciality b  with (nolock)  on a.sp_id=b.sp_id  ");
            v_sqlScript.Append("  where ( a.referer like '%'+@search+'%' or a.regno like '%'+@search+'%' )  ");
            // isnull turns a NULL refering flag into 0. Rows with NULL are therefore kept, and
            // only rows with refering = 1 are excluded. In addition, status must be exactly
            // 'Active'.
            v_sqlScript.Append("  and isnull(a.refering,0) <> 1  ");
            v_sqlScript.Append("  AND a.status='Active'  ");
            v_sqlScript.Append("  order by referer  ");
            v_sqlScript.Append("  ");
            v_sqlScript.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_RefererSelectIpdReg", 1, "Success", "api/Referer/ViewData", 152);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_RefererSelectIpdReg", 0, ex.Message, "api/Referer/ViewData", 152);
            }
        }

        public void IpdRegistration()
        {
            // The script numbers rows itself. max(ipdno)+1 is read with updlock and holdlock,
            // which hold until the transaction ends, so concurrent registrations wait instead of
            // taking the same number. An empty Inpatient table gives NULL, which is replaced by
            // 110001, and a highest ipdno of 110005 gives 110006. For non-members without a policy
            // id, hospid starts from 11000, so the first is 11001. For members it starts from
            // 2710000, so the first is 2710001.
            StringBuilder v_sqlScript = new StringBuilder();

            //IpdRegistration Insert Start

            v_sqlScript.Append(@" 
                         
                          create procedure sp_IpdRegistrationInsert ( 
 
@ddate datetime, @orgid int  ,@dptid int,@pname varchar(50), @contact varchar(50),@address varchar(50),@sex varchar(10), 
@relation varchar(50),@telephone varchar(50),@credit bit, 
@locked bit , @WithHeld bit ,@CrLimit numeric(16,2),@p_type  varchar(10), @m_type varchar(1),@pid int , @dob datetime, @remarks  varchar(50), 
@member bit , @firm int ,@ac_code int , @payfrom  varchar(15), @MartialStatus  varchar(7),  
@occupation varchar(25), @email varchar(50), @dis_id tinyint , @regno  varchar(20), @discount_id int, @nagar_vdc_id int, @ethinic_code int, 
 @wardno  varchar(3), @member_name_id int , @army_type_id int, 
@rank_id int , @pension_id int ,@units_id int, @relation_id int ,@soilder  varchar(20), @policy_id  varchar(30), @patient_type  varchar(20), 
@ref_code  varchar(20), @claim_code int ,@rem_balance numeric(12,2), @baby bit ,@userid int, @amount numeric(16,2),  
@posted bit,@discharge bit, @bedno varchar(20), @billtime varchar(15), @em_code varchar(20), @ageday int, @refid int, 
@contactno  varchar(30),@consid int, @Foreigner bit ,@ipd_crlimit numeric(12,2),@ipd_locked bit, @dpid int, @freehealth_id int, @pf  varchar(50), 
@types  varchar(50), @surgery_name varchar(50), @patient_category  varchar(50), @anesthesia varchar(50), @eye  varchar(50),   
@stopreferer bit ,@booked int, @inout varchar ,@old_bed varchar(20), @fy varchar(1),@inv_no varchar(11),@ssf bit,@pcode varchar(20),@oldhospid int ,
@nid varchar(50),@patient_source varchar(50),@cont_phone varchar(50),@icdcode varchar(10),@ambulance int, @icdcode1 varchar(10),@icdcode2 varchar(10) 

) 
as 
begin 
begin try  
         			begin transaction  
declare @max_ipdno int , @max_hospid int  
select @max_ipdno = max(ipdno)+1 from Inpatient with (updlock, holdlock) 
set @max_ipdno=isnull(@max_ipdno,110001) 
IF @member = 0
BEGIN
    SELECT @max_hospid = ISNULL(MAX(hospid), 11000) + 1
    FROM member WITH (UPDLOCK, HOLDLOCK)
    WHERE member = @member   AND (policyid = '' OR policyid IS NULL);
END
ELSE
BEGIN
    SELECT @max_hospid = ISNULL(MAX(hospid), 2710000) + 1
    FROM member WITH (UPDLOCK, HOLDLOCK)
    WHERE member = @member;
END;

 
select @pname = Upper(@pname) from member  
 
begin 
 
if(@patient_type='New') 
begin 
exec sp_Member_Insert @ddate, @orgid,@max_hospid,@dptid,@pname, @contact,@address,@sex,@relation, @telephone ,@credit, 
@locked, @WithHeld,@CrLimit,@p_type, @m_type,@pid, @dob, @remarks,@member, '', @firm,@ac_code, @payfrom, @MartialStatus,  
@occupation, @email, @dis_id, @regno, @discount_id, @nagar_vdc_id, @ethinic_code, @wardno, @member_name_id , @army_type_id, 
@rank_id , @pension_id ,@units_id, @relation_id,@soilder, @policy_id, @patient_type , 
@ref_code, @claim_code,'' ,@rem_balance, @baby,@ssf,@pcode ,@nid,@patient_source,@cont_phone
end 
 
 
if(@patient_type='Old' OR @patient_type='Member') 
begin  
select @max_hospid=@oldhospid 
end 
 
 
 DECLARE @age_in_days INT; 
 SELECT @age_in_days = DATEDIFF(DAY, @dob, GETDATE()); 
 
exec sp_InpatientInsert @max_ipdno , 
@max_hospid,  
@ddate, @firm, @userid, @amount, @posted, @ac_code, @p_type, @member, @discharge, @bedno, 
Null, @contact, @relation, @billtime, @em_code, @age_in_days, @refid, '', @contactno, @consid, @Foreigner, @discount_id,  
@ipd_crlimit,@ipd_locked,'', @dpid, @freehealth_id, @pf, @types, @surgery_name, @patient_category, @anesthesia, @eye,  
@claim_code, @stopreferer, '' ,@icdcode,@ambulance,  @icdcode1,@icdcode2
 
 
update bedrack set ipdno=@max_ipdno, admitdate=@ddate, remarkstype='Occupied' where bedno=@bedno  
 
 
Insert Into bedrec (ipdno, ddate, bedno, billtime, booked, inout, old_bed )  
values (@max_ipdno, @ddate, @bedno, @billtime, @booked, @inout, @old_bed ) 
 
if @amount>0 
insert into deposit (fy,inv_no,ipdno,amount,userid,billtime,posted,firm,DDATE,p_type)   
values(@fy,@inv_no ,@max_ipdno,@amount,@userid,@billtime,@posted,@firm,@DDATE,@p_type)   
end 
 
 
select @max_ipdno as ipdno  
 
commit transaction 
SELECT HOSPID,ipdno FROM Inpatient WHERE IPDNO = SCOPE_IDENTITY(); 

					
   	 end try  
      		begin catch  
      		declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) 
      		select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  
      		raiserror(@err_msg,16,1) 
      		rollback transaction 
      		end catch 
end        ");


            // If @patient_type is 'New', a member is inserted under the computed hospid through
            // sp_Member_Insert. If it is 'Old' or 'Member', @oldhospid replaces the computed
            // hospid. Any other value inserts no member but still uses the computed number. The
            // age in days is recomputed from @dob against the current date and passed on in place
            // of @ageday, and a NULL @dob gives NULL. @inout is declared varchar without a length,
            // which SQL Server treats as one character.
            try
            {
                // The script's catch block re-raises the original message at severity 16 and then
                // rolls back. The member, inpatient, bed, bedrec and deposit changes from the try
                // block are therefore undone together.
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_IpdRegistrationInsert", 1, "Success", "api/IpdRegistration/Insert", 152);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_IpdRegistrationInsert", 0, ex.Message, "api/IpdRegistration/Insert", 152);
            }
        }

        public void InpatientGetByDateRange()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            v_sqlScript.Append("  create proc sp_InpatientSelectByDateRange @refid int, @final datetime,@search varchar(50)    ");
            v_sqlScript.Append("  as    ");
            v_sqlScript.Append("  begin    ");
            // age is ageday / 365 in integer arithmetic, so 729 days gives 1. PatientAge comes
            // from fn_Age_ResultValue applied to the same day count.
            v_sqlScript.Append("  select a.ddate,a.ipdno,a.hospid,b.pname,b.dob,a.ageday/365 as age, b.sex,b.address,b.telephone,a.refid,c.referer,d.referer as consultant,[dbo].[fn_Age_ResultValue] (a.ageday) as PatientAge  from inpatient a     ");
            v_sqlScript.Append("  left join member b on a.hospid=b.hospid    ");
            v_sqlScript.Append("  left join referer c on a.refid=c.refid    ");
            v_sqlScript.Append("   left join referer d on a.consid=d.refid     ");
            v_sqlScript.Append("  where     ");
            // @refid = 0 means any referer. Any other value keeps only rows with that refid. Rows
            // with a NULL refid never match in either case, because a.refid = a.refid is not true
            // for NULL.
            v_sqlScript.Append("  a.refid=case when @refid=0 then a.refid else @refid end     ");
            v_sqlScript.Append("  AND a.ddate <= @final    ");
            // The hospid is compared as text, so a @search of '11' matches any hospid that
            // contains those digits. An empty @search matches every non-NULL name and number.
            // a.discharge = 0 keeps only patients still admitted.
            v_sqlScript.Append("  and (pname like '%'+@search+'%' or a.hospid like '%'+@search+'%')  and a.discharge=0     and( bedno<>''  or  bedno<>null ) ");
            v_sqlScript.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_InpatientSelectByDateRange", 1, "Success", "api/InpatientSelectByDateRange", 152);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_InpatientSelectByDateRange", 0, ex.Message, "api/InpatientSelectByDateRange", 152);
            }
        }

        public void DischargedInpatientSelectByDateRange()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            v_sqlScript.Append(" create  proc sp_DischargedInpatientSelectByDateRange @refid int, @init datetime, @final datetime, @search varchar(50) as begin  ");
            v_sqlScript.Append(" select a.ddate, a.ipdno, a.hospid ,b.pname, b.dob, a.ageday / 365 as age, b.sex, b.address, b.telephone, a.refid, c.referer, d.referer as consultant, [dbo].[fn_Age_ResultValue] (a.ageday) as PatientAge  ");
            v_sqlScript.Append(" from  ");
            v_sqlScript.Append("   inpatient a  ");
            v_sqlScript.Append("   left join member b on a.hospid = b.hospid  ");
            v_sqlScript.Append("   left join referer c on a.refid = c.refid  ");
            v_sqlScript.Append("   left join referer d on a.consid = d.refid  ");
            v_sqlScript.Append(" where  ");
            v_sqlScript.Append("   a.refid = case when @refid = 0 then a.refid else @refid end  ");
            // BETWEEN includes both ends. If @final has a zero time part, rows later on that same
            // day fall outside the window.
            v_sqlScript.Append("   AND a.ddate between @init and @final ");
            v_sqlScript.Append("   and ( ");
            v_sqlScript.Append("     pname like '%' + @search + '%'  ");
            v_sqlScript.Append("     or a.hospid like '%' + @search + '%' ");
            v_sqlScript.Append("   )  ");
            // Only rows marked discharged are returned here, the opposite of discharge = 0 in the
            // admitted list.
            v_sqlScript.Append("   and a.discharge = 1  ");
            v_sqlScript.Append("   and( ");
            v_sqlScript.Append("     bedno <> ''  ");
            v_sqlScript.Append("     or bedno <> null ");
            v_sqlScript.Append("   ) ");
            v_sqlScript.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DischargedInpatientSelectByDateRange", 1, "Success", "api/DischargedInpatientSelectByDateRange", 152);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_DischargedInpatientSelectByDateRange", 0, ex.Message, "api/DischargedInpatientSelectByDateRange", 152);
            }
        }

        /// <summary>
        /// Creates sp_IpdInsuranceInsert. It registers an insured inpatient at most once per
        /// patient per server date. In one transaction it creates the day's claim code row, stamps
        /// the member, records a registration through sp_RegistrationInsertNew, and then runs
        /// sp_IpdRegistrationInsert with the same patient fields.
        /// </summary>
        public void IpdInsuranceInsert()
        {
            StringBuilder v_sqlScript = new StringBuilder();

            v_sqlScript.Append(" create PROC    sp_IpdInsuranceInsert @prefix INT, @claim_code BIGINT, @hospid INT, @inv_no CHAR(11), @userid INT, \r\n");
            v_sqlScript.Append("@insurance_balance NUMERIC(12, 2), @er BIT, @ipd BIT, @emergency BIT, @ageday INT, @exp_date VARCHAR(10), \r\n");
            v_sqlScript.Append("@last_visit VARCHAR(10), @scheme_id INT, @schemeName VARCHAR(200), @ssf BIT, @ssf_pc NUMERIC(12, 2), @scheme_product_id INT, \r\n");
            v_sqlScript.Append("@servid INT, @grpid INT, @consid INT, @icdcode VARCHAR(10), @insurance BIT, @fy CHAR, @firm INT, @member BIT, @salestype CHAR(2), \r\n");
            v_sqlScript.Append("@amount NUMERIC(12, 2), @billtime VARCHAR(15), @billmode VARCHAR(10), @p_type VARCHAR(6), @remarks VARCHAR(100), @service_type_id INT, \r\n");
            v_sqlScript.Append("@dailynumber INT, @ambulance INT, @icdcode1 VARCHAR(10), @icdcode2 VARCHAR(10), @orgid INT, @dptid INT, @pname VARCHAR(50), \r\n");
            v_sqlScript.Append("@contact VARCHAR(50), @address VARCHAR(50), @sex VARCHAR(10), @relation VARCHAR(50), @telephone VARCHAR(50), @credit BIT, @locked BIT, \r\n");
            v_sqlScript.Append("@WithHeld BIT, @CrLimit NUMERIC(16, 2), @m_type VARCHAR(1), @pid INT, @dob DATETIME, @ac_code INT, @payfrom VARCHAR(15), @MartialStatus VARCHAR(7), \r\n");
            v_sqlScript.Append("@occupation VARCHAR(25), @email VARCHAR(50), @dis_id TINYINT, @regno VARCHAR(20), @discount_id INT, @nagar_vdc_id INT, @ethinic_code INT, \r\n");
            v_sqlScript.Append("@wardno VARCHAR(3), @member_name_id INT, @army_type_id INT, @rank_id INT, @pension_id INT, @units_id INT, @relation_id INT, @soilder VARCHAR(20), \r\n");
            v_sqlScript.Append("@policy_id VARCHAR(30), @patient_type VARCHAR(20), @ref_code VARCHAR(20), @rem_balance NUMERIC(12, 2), @baby BIT, @posted BIT, @discharge BIT, \r\n");
            v_sqlScript.Append("@bedno VARCHAR(20), @em_code VARCHAR(20), @refid INT, @contactno VARCHAR(30), @Foreigner BIT, @ipd_crlimit NUMERIC(12, 2), @ipd_locked BIT, @dpid INT, \r\n");
            v_sqlScript.Append("@freehealth_id INT, @pf VARCHAR(50), @types VARCHAR(50), @surgery_name VARCHAR(50), @patient_category VARCHAR(50), @anesthesia VARCHAR(50), @eye VARCHAR(50), \r\n");
            v_sqlScript.Append("@stopreferer BIT, @booked INT, @inout VARCHAR, @old_bed VARCHAR(20), @pcode VARCHAR(20), @oldhospid INT, @nid VARCHAR(50), \r\n");
            v_sqlScript.Append("@patient_source VARCHAR(50), @cont_phone VARCHAR(50)\r\n");
            v_sqlScript.Append("AS\r\n");
            v_sqlScript.Append("  BEGIN\r\n");
            v_sqlScript.Append("      BEGIN try\r\n");
            v_sqlScript.Append("          BEGIN TRANSACTION\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("          DECLARE @old INT = 0\r\n");
            v_sqlScript.Append("          DECLARE @new INT = 0\r\n");
            v_sqlScript.Append("\r\n");
            // A salestype of 'NE' sets @new to 1, 'OE' sets @old to 1, and 'ER' forces @er to 1.
            // Any other code leaves @new and @old at 0 and keeps the @er that was passed in. These
            // flags are passed to sp_RegistrationInsertNew.
            v_sqlScript.Append("          IF( @salestype = 'NE' )\r\n");
            v_sqlScript.Append("            BEGIN\r\n");
            v_sqlScript.Append("                SET @new = 1\r\n");
            v_sqlScript.Append("            END\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("          IF( @salestype = 'OE' )\r\n");
            v_sqlScript.Append("            BEGIN\r\n");
            v_sqlScript.Append("                SET @old = 1\r\n");
            v_sqlScript.Append("            END\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("          IF( @salestype = 'ER' )\r\n");
            v_sqlScript.Append("            BEGIN\r\n");
            v_sqlScript.Append("                SET @er = 1\r\n");
            v_sqlScript.Append("            END\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("          DECLARE @serverdate DATE;\r\n");
            v_sqlScript.Append("\r\n");
            // The date is the server's current date, and config only supplies a row to select
            // from. If config is empty, @serverdate stays NULL.
            v_sqlScript.Append("          SELECT TOP 1 @serverdate = Cast(Getdate() AS DATE)\r\n");
            v_sqlScript.Append("          FROM   config WITH (nolock);\r\n");
            v_sqlScript.Append("\r\n");
            // An existing claim code row for this hospid on today's date blocks a second
            // registration. The else branch then raises 'Already Exists', which the catch block
            // re-raises before rolling back.
            v_sqlScript.Append("          IF NOT EXISTS (SELECT hospid\r\n");
            v_sqlScript.Append("                         FROM   insuranceclaimcode\r\n");
            v_sqlScript.Append("                         WHERE  ddate = @serverdate\r\n");
            v_sqlScript.Append("                                AND hospid = @hospid)\r\n");
            v_sqlScript.Append("            BEGIN\r\n");
            v_sqlScript.Append("                EXEC sp_InsuranceClaimCodeInsertNew\r\n");
            v_sqlScript.Append("                  @prefix,\r\n");
            v_sqlScript.Append("                  @claim_code,\r\n");
            v_sqlScript.Append("                  @hospid,\r\n");
            v_sqlScript.Append("                  @serverdate,\r\n");
            v_sqlScript.Append("                  @inv_no,\r\n");
            v_sqlScript.Append("                  @userid,\r\n");
            v_sqlScript.Append("                  @insurance_balance,\r\n");
            v_sqlScript.Append("                  @ipd,\r\n");
            v_sqlScript.Append("                  @emergency,\r\n");
            v_sqlScript.Append("                  @ageday,\r\n");
            v_sqlScript.Append("                  @exp_date,\r\n");
            v_sqlScript.Append("                  @last_visit,\r\n");
            v_sqlScript.Append("                  @scheme_id,\r\n");
            v_sqlScript.Append("                  @schemename,\r\n");
            v_sqlScript.Append("                  @ssf,\r\n");
            v_sqlScript.Append("                  @ssf_pc,\r\n");
            v_sqlScript.Append("                  @scheme_product_id,\r\n");
            v_sqlScript.Append("                  @servid,\r\n");
            v_sqlScript.Append("                  @grpid,\r\n");
            v_sqlScript.Append("                  @consid,\r\n");
            v_sqlScript.Append("                  @icdcode\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("                DECLARE @new_claim_code BIGINT\r\n");
            v_sqlScript.Append("\r\n");
            // The claim code is read back from insuranceclaimcode after
            // sp_InsuranceClaimCodeInsertNew has run. It is written to member, together with
            // today's date, only when @insurance or @ssf is 1.
            v_sqlScript.Append("                SELECT @new_claim_code = claim_code\r\n");
            v_sqlScript.Append("                FROM   insuranceclaimcode\r\n");
            v_sqlScript.Append("                WHERE  hospid = @hospid\r\n");
            v_sqlScript.Append("                       AND ddate = @serverdate\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("                IF @insurance = 1\r\n");
            v_sqlScript.Append("                    OR @ssf = 1\r\n");
            v_sqlScript.Append("                  BEGIN\r\n");
            v_sqlScript.Append("                      UPDATE member\r\n");
            v_sqlScript.Append("                      SET    claim_code = @new_claim_code,\r\n");
            v_sqlScript.Append("                             ddate = @serverdate\r\n");
            v_sqlScript.Append("                      WHERE  hospid = @hospid\r\n");
            v_sqlScript.Append("                  END\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("                EXEC sp_RegistrationInsertNew\r\n");
            v_sqlScript.Append("                @fy, @firm, @inv_no, @new, @old, @er, @insurance, @member, @salestype, @servid, @serverdate, @hospid, @consid, @amount, \r\n");
            v_sqlScript.Append("\t\t\t\t@userid, @billtime, @billmode, @p_type, @remarks, @ageday, @grpid, @consid, @service_type_id, @claim_code, @dailynumber,\r\n");
            v_sqlScript.Append("\t\t\t\t@icdcode, @ambulance, @discount_id, @icdcode1, @icdcode2, @ipd\r\n");
            v_sqlScript.Append("\r\n");
            // sp_IpdRegistrationInsert receives @serverdate as its admission date and runs inside
            // this procedure's open transaction. It must therefore exist whenever this procedure
            // is executed.
            v_sqlScript.Append("                EXEC sp_IpdRegistrationInsert\r\n");
            v_sqlScript.Append("                  @serverdate, @orgid, @dptid, @pname, @contact, @address, @sex, @relation, @telephone, @credit, @locked, @WithHeld, @CrLimit, @p_type, @m_type, @pid, \r\n");
            v_sqlScript.Append("\t\t\t\t  @dob, @remarks, @member, @firm, @ac_code, @payfrom, @MartialStatus, @occupation, @email, @dis_id, @regno, @discount_id, @nagar_vdc_id, @ethinic_code,\r\n");
            v_sqlScript.Append("\t\t\t\t  @wardno, @member_name_id, @army_type_id, @rank_id, @pension_id, @units_id, @relation_id, @soilder, @policy_id, @patient_type, @ref_code, @claim_code,\r\n");
            v_sqlScript.Append("\t\t\t\t  @rem_balance, @baby, @userid, @amount, @posted, @discharge, @bedno, @billtime, @em_code, @ageday, @refid, @contactno, @consid, @Foreigner, @ipd_crlimit, \r\n");
            v_sqlScript.Append("\t\t\t\t  @ipd_locked, @dpid, @freehealth_id, @pf, @types, @surgery_name, @patient_category, @anesthesia, @eye, @stopreferer, @booked, @inout, @old_bed, @fy, \r\n");
            v_sqlScript.Append("\t\t\t\t  @inv_no, @ssf, @pcode, @oldhospid, @nid, @patient_source, @cont_phone, @icdcode, @ambulance, @icdcode1, @icdcode2\r\n");
            v_sqlScript.Append("            END\r\n");
            v_sqlScript.Append("          ELSE\r\n");
            v_sqlScript.Append("            RAISERROR('Already Exists',16,1) WITH nowait;\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("          COMMIT TRANSACTION\r\n");
            v_sqlScript.Append("      END try\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("      BEGIN catch\r\n");
            v_sqlScript.Append("          DECLARE @err_msg   VARCHAR(max),\r\n");
            v_sqlScript.Append("                  @errnunber VARCHAR(max),\r\n");
            v_sqlScript.Append("                  @errstate  VARCHAR(max)\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("          SELECT @err_msg = Error_message(),\r\n");
            v_sqlScript.Append("                 @errnunber = Error_number(),\r\n");
            v_sqlScript.Append("                 @errstate = Error_state()\r\n");
            v_sqlScript.Append("\r\n");
            // The message from the inner procedures or from the 'Already Exists' check is passed
            // on to the caller at severity 16, and the rollback that follows undoes all work done
            // since BEGIN TRANSACTION.
            v_sqlScript.Append("          RAISERROR(@err_msg,16,1)\r\n");
            v_sqlScript.Append("\r\n");
            v_sqlScript.Append("          ROLLBACK TRANSACTION\r\n");
            v_sqlScript.Append("      END catch\r\n");
            v_sqlScript.Append("  END  ");

            try
            {
                // The logged status covers only whether the CREATE statement itself succeeded.
                DapperHelper.ExecuteSqlStatement(v_sqlScript.ToString(), null, null);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_IpdInsuranceInsert", 1, "Success", "api/IpdInsuranceInsert", 152);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModifyStructure.SharedModify.PostModifyLog("sp_IpdInsuranceInsert", 0, ex.Message, "api/IpdInsuranceInsert", 152);
            }
        }

    }
}
