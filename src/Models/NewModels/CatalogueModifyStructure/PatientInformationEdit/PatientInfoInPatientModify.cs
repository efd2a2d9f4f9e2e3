/*
 * Brings the inpatient part of the database to the shape the inpatient admission and edit
 * procedures need, using raw T-SQL batches run through DapperHelper.ExecuteSqlStatement. DropProc
 * removes three procedures, four alter methods add columns to inpatient, and three create methods
 * define the procedures again. The procedures read and write patno, icdcode, ambulance, icdcode1
 * and icdcode2, so the column additions belong before the creates. Each drop must also precede its
 * create, because CREATE PROCEDURE fails on an existing name. Each batch catches its own
 * exception, and only the create methods log the outcome through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.PatientInformationEdit
{
    public class PatientInfoInPatientModify
    {
        /// <summary>
        /// Drops sp_PatientEditInPatient, sp_PatientEditInPatientUpdate and sp_InpatientInsert when
        /// present. Each runs in a separate batch whose failure is only printed to the console, so
        /// later drops still run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_PatientEditInPatient%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_PatientEditInPatient  ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }
            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_PatientEditInPatientUpdate%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_PatientEditInPatientUpdate  ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }
            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_InpatientInsert%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_InpatientInsert  ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }
        }

        /// <summary>
        /// Adds the nullable patno column to inpatient. A second run fails because the column
        /// already exists; that error is caught and printed, so the method can be called again
        /// without stopping later steps.
        /// </summary>
        public void AlterTableInpatient()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" alter table inpatient ");
            // The varchar(20) width matches @patno in sp_InpatientInsert, so values passed to that
            // procedure fit the column.
            sql.Append(" add patno varchar(20) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }
        }

        /// <summary>
        /// Adds icdcode varchar(10) to inpatient. sp_PatientEditInPatient joins this column to
        /// ICDCode and sp_PatientEditInPatientUpdate writes it. Repeat runs fail on the existing
        /// column and are only printed.
        /// </summary>
        public void AlterInpatient()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" alter table inpatient ");
            sql.Append(" add icdcode varchar(10) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }
        }

        /// <summary>
        /// Adds ambulance int to inpatient, holding a referer refid that sp_PatientEditInPatient
        /// resolves to ambulance_name through the referer table.
        /// </summary>
        public void InpatientAmbulanceAdd()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(@" alter table inpatient
                        add ambulance int  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }
        }

        /// <summary>
        /// Adds icdcode1 and icdcode2 in one ALTER statement, so if either name already exists the
        /// statement fails and this call adds neither column.
        /// </summary>
        public void InpatientAlter()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(@" alter table inpatient
                        add icdcode1 varchar(10),
						 icdcode2 varchar(10)   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }
        }
        /// <summary>
        /// Creates sp_PatientEditInPatient, the search behind inpatient editing. It returns up to
        /// 100 inpatient rows joined to the member record and to lookup tables that turn stored
        /// codes into display names.
        /// </summary>
        public void PatientEditInPatient()
        {
            StringBuilder sql = new StringBuilder();
            // @search matches as a substring of ipdno, pname or policyid; 'ram', for example,
            // returns admissions whose pname contains ram. TOP 100 with ORDER BY a.ipdno keeps the
            // first 100 matches in ipdno order. Every join is a left join, so a missing lookup
            // only nulls its own columns. referer is joined three times: c by refid, m by the
            // ambulance column, and n by consid, with speciality taken from n's sp_id. The ICD
            // code table is likewise joined once each for icdcode, icdcode1 and icdcode2. bedrack
            // is joined only to reach the ward name.
            sql.Append(@"   create proc sp_PatientEditInPatient @search varchar(50)   
								  as   
								   select top 100 a.*, b.orgid,b.dptid,b.pname,b.address,b.sex,b.telephone,
								   b.exp_date,b.credit,b.locked,b.withheld,b.crlimit,b.m_type,b.pid,b.dob,b.remarks,b.hospid1,b.payfrom,   
								  b.martialstatus,b.occupation,b.email,b.dis_id,b.regno,b.nagar_vdc_id,b.ethinic_code,b.wardno,b.member_name_id,b.army_type_id,b.rank_id,b.pension_id,b.units_id,   
								  b.relation_id,b.soilder,b.date_discharge,b.enlisted_date,b.policyid,b.patient_type,b.ref_code,b.print_card,b.print_date,b.rem_balance,b.baby,b.ssf,   
								  b.pcode, c.referer , e.particular as ward,  g.particular as freehealth    ,b.nid,b.cont_phone,b.patient_source,h.nagar_vdc,i.Detail as district,
								  j.province,k.country,l.ethinics,m.REFERER as ambulance_name,
								  n.referer as consultant,
								  o.Particular as icd_name, p.sp_id,
								  p.DETAIL as speciality,
								  q.discount_name,r.groupname,s.orgname,t.Particular as icd1_detail,u.Particular as icd2_detail
								   from inpatient a    
								   left join member b on a.hospid=b.hospid    
								   left join referer c on a.refid=c.refid    
								   left join bedrack d on a.bedno=d.bedno    
								   left join ward e on d.wardno=e.wardno 
								   left join freehealth g on a.freehealth_id=g.sn  
								   left join nagar_vdc h on  h.sn=b.nagar_vdc_id
								   left join District i on h.dis_id=i.Dis_id
								   left join Province j on i.province_id=j.province_id
								   left join country k on j.country_id=k.country_id
								   left join ethinics l on b.ethinic_code=l.ethinic_code
								   left join referer m on a.ambulance=m.refid    
								   left join referer n on a.consid=n.refid   
								   left join ICDCode o on a.icdcode=o.icdcode
								   left join SPECIALITY p on n.sp_id=p.SP_ID
								   left join discount_name q on a.discount_id=q.discount_id
								   left join SERVGROUP r on a.dpid=r.grpid
								   left join ORGANIZ s on b.ORGID=s.ORGID
								   left join icdcode t on a.icdcode1=t.icdcode
								   left join icdcode u on a.icdcode2=u.icdcode
								   where (a.ipdno like '%'+@search+'%' or b.pname like '%'+@search+'%' or b.policyid like '%'+@search+'%' )    
								   order by a.ipdno

                                 ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PatientEditInPatient", 1, "Success", "api/PatientInfo/InPatient/Select", 322);
            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
                SharedModify.PostModifyLog("sp_PatientEditInPatient", 0, ee.Message, "api/PatientInfo/InPatient/Select", 322);
            }
        }
        /// <summary>
        /// Creates sp_InpatientInsert, which inserts one inpatient row, with one parameter per
        /// column, inside a transaction.
        /// </summary>
        public void InpatientAdd()
        {
            StringBuilder sql = new StringBuilder();
            // Parameters, column list and values list run in the same order and must stay aligned.
            // Adding a column means adding it in all three places, because each value lands in the
            // column at its position. ipdno is supplied by the caller, not generated here, and no
            // parameter has a default, so every one must be passed. The last five columns are the
            // ones the alter methods in this class add. On error the catch re-raises the message
            // at severity 16 and rolls back the insert.
            sql.Append(@"   create procedure  sp_InpatientInsert( 
             	 @ipdno   int   ,  
             	 @hospid   int   ,  
             	 @ddate   datetime   ,  
             	 @firm   int   , 
             	 @userid   int   , 
             	 @amount   numeric (16, 2)  , 
             	 @posted   bit   , 
             	 @ac_code   int   , 
             	 @p_type   varchar (6)  , 
             	 @member   bit   , 
             	 @discharge   bit   , 
             	 @bedno   varchar (20)  ,  
             	 @discharge_date   datetime   , 
             	 @contact   varchar (30)  , 
             	 @relation   varchar (30)  , 
             	 @billtime   varchar (15)  , 
             	 @em_code   varchar (20)  ,  
             	 @ageday   int   , 
             	 @refid   int   ,  
             	 @contacton   varchar (20)  , 
             	 @contactno   varchar (30)  , 
             	 @consid   int   ,  
             	 @Foreigner   bit   , 
             	 @discount_id   int   , 
             	 @ipd_crlimit   numeric (12, 2)  , 
             	 @ipd_locked   bit   ,  
             	 @reg_no   varchar (20)  , 
             	 @dpid   int   , 
             	 @freehealth_id   int   , 
             	 @pf   varchar (50)  , 
             	 @types   varchar (50)  , 
             	 @surgery_name   varchar (50)  , 
             	 @patient_category   varchar (50)  , 
             	 @anesthesia   varchar (50)  , 
             	 @eye   varchar (50)  , 
             	 @claim_code   int   , 
             	 @stopreferer   bit   , 
             	 @patno   varchar (20)  ,
				 @icdcode varchar(10),
             	 @ambulance   int,
				 @icdcode1 varchar(10),
				 @icdcode2 varchar(10) 

              
             ) 
             as 
             begin  
			    begin try     
				begin transaction
             insert into inpatient( 
             	  ipdno     , 
             	  hospid     , 
             	  ddate      , 
             	  firm     , 
             	  userid     , 
             	  amount      , 
             	  posted       , 
             	  ac_code     , 
             	  p_type      , 
             	  member       , 
             	  discharge       , 
             	  bedno      , 
             	  discharge_date      , 
             	  contact      , 
             	  relation      , 
             	  billtime     , 
             	  em_code      , 
             	  ageday     , 
             	  refid     , 
             	  contacton      , 
             	  contactno      , 
             	  consid     , 
             	  Foreigner       , 
             	  discount_id     , 
             	  ipd_crlimit     , 
             	  ipd_locked       , 
             	  reg_no      , 
             	  dpid     , 
             	  freehealth_id     , 
             	  pf     , 
             	  [types]     , 
             	  surgery_name     , 
             	  patient_category     , 
             	  anesthesia     , 
             	  eye     , 
             	  claim_code     , 
             	  stopreferer       , 
             	  patno ,
				  icdcode,
				  ambulance,
				  icdcode1,
				  icdcode2
              
             ) 
             values( 
             	  @ipdno     , 
             	  @hospid     , 
             	  @ddate      , 
             	  @firm     , 
             	  @userid     , 
             	  @amount      , 
             	  @posted       , 
             	  @ac_code     , 
             	  @p_type      , 
             	  @member       , 
             	  @discharge       , 
             	  @bedno      , 
             	  @discharge_date      , 
             	  @contact      , 
             	  @relation      , 
             	  @billtime     , 
             	  @em_code      , 
             	  @ageday     , 
             	  @refid     , 
             	  @contacton      , 
             	  @contactno      , 
             	  @consid     , 
             	  @Foreigner       , 
             	  @discount_id     , 
             	  @ipd_crlimit     , 
             	  @ipd_locked       , 
             	  @reg_no      , 
             	  @dpid     , 
             	  @freehealth_id     , 
             	  @pf     , 
             	  @types     , 
             	  @surgery_name     , 
             	  @patient_category     , 
             	  @anesthesia     , 
             	  @eye     , 
             	  @claim_code     , 
             	  @stopreferer       , 
             	  @patno  ,
				  @icdcode,
				  @ambulance,
				  @icdcode1,
				  @icdcode2
              
             ) 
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
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_InpatientInsert", 1, "Success", "api/Inpatient", 322);
            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
                SharedModify.PostModifyLog("sp_InpatientInsert", 0, ee.Message, "api/Inpatient", 322);
            }
        }

        public void PatientEditInPatientUpdate()
        {
            StringBuilder sql = new StringBuilder();
            // @contact, @relation and @discount_id are written to both member and inpatient. The
            // bit flags decide whether opdbill rows of the same ipdno pick up the new refid or
            // consid. For example, @ref_update 1 with @refid 7 sets refid 7 on every opdbill row
            // of that admission, while 0 leaves billed rows unchanged. @dis_id is tinyint, so only
            // district ids from 0 to 255 can be passed. A hospid or ipdno with no matching row
            // updates nothing and raises no error.
            sql.Append(@"      
                          create procedure  sp_PatientEditInPatientUpdate @hospid int,@ipdno Int,@dob datetime,@pname varchar(50), @contact varchar(50),@address varchar(50),@sex varchar(10),@relation varchar(50),@telephone varchar(50),    
                          @dis_id tinyint ,@regno  varchar(20),@MartialStatus  varchar(7),@occupation varchar(25), @discount_id int,@ref_code  varchar(20),@baby bit ,@ssf bit,@userid int, @ageday int,    
                          @refid int,@contactno  varchar(30),@em_code varchar(20),@consid int,@Foreigner bit ,@ipd_crlimit numeric(12,2),@ipd_locked bit,@dpid int,    
                          @freehealth_id int, @pf  varchar(50),    
                          @types  varchar(50), @surgery_name varchar(50), @patient_category  varchar(50), @anesthesia varchar(50), @eye  varchar(50),      
                          @stopreferer bit ,@ref_update bit,@cons_update bit ,@icdcode varchar(10) ,@ambulance int,@ethinic_code int,@cont_phone varchar(50),
                          @nagar_vdc_id int,@nid varchar(50)
                          as    
                          begin    
                              
                          begin try     
                             begin transaction     
                              
                          update member set dob=@dob , pname=@pname, contact=@contact,     
                           address=@address, sex=@sex, relation=@relation, telephone=@telephone, DIS_ID=@dis_id, regno=@regno, MartialStatus=@MartialStatus,     
                           Occupation=@occupation , discount_id=@discount_id, REF_CODE=@ref_code, baby=@baby, ssf=@ssf,ethinic_code=@ethinic_code ,
                           cont_phone=@cont_phone,nagar_vdc_id=@nagar_vdc_id,nid=@nid
                           where hospid=@hospid     
                              
                              
                          update inpatient set userid=@userid, ageday=@ageday, refid=@refid, contact=@contact, contactno=@contactno,     
                           em_code=@em_code, relation=@relation, consid=@consid, Foreigner=@Foreigner, discount_id=@discount_id,     
                           ipd_crlimit=@ipd_crlimit, ipd_locked=@ipd_locked, dpid=@dpid, freehealth_id=@freehealth_id, pf=@pf, types=@types,     
                           surgery_name=@surgery_name, patient_category=@patient_category, anesthesia=@anesthesia, eye=@eye, stopreferer=@stopreferer,icdcode=@icdcode,
                           ambulance=@ambulance
                           where ipdno=@ipdno     
                              
                           if @ref_update=1    
                           begin    
                              
                          update opdbill set refid=@refid where ipdno=@ipdno    
                              
                          end    
                              
                           if @cons_update=1    
                           begin    
                          update opdbill set consid=@consid where ipdno=@ipdno    
                          end    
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
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PatientEditInPatientUpdate", 1, "Success", "api/PatientInfo/InPatient/Update", 322);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
                SharedModify.PostModifyLog("sp_PatientEditInPatientUpdate", 0, ee.Message, "api/PatientInfo/InPatient/Update", 322);
            }
        }
    }
}
