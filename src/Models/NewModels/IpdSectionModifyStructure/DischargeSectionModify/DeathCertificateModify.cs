/*
 * Installs two stored procedures for death certificates on inpatients. One lists admissions
 * discharged as dead that have no death record yet, and the other inserts that record. DropProc
 * removes both first and must run before DeathCertificateGetInpatient and DeathCertificateInsert,
 * because CREATE PROCEDURE fails while the name still exists. Each create method sends its whole
 * script in one call to DapperHelper.ExecuteSqlStatement and reports the outcome through
 * SharedModify.PostModifyLog: status 1 with "Success", or status 0 with the exception message.
 * Nothing is returned to the caller, so failures only reach the console and that log.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.DischargeSectionModify
{
    public class DeathCertificateModify
    {
        public void DropProc()
        {
            
            // Each check-and-drop is its own batch inside its own try. If dropping the first
            // procedure fails, the error goes to the console and the second drop is still
            // attempted.
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeathCertificateGetInpatient%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeathCertificateGetInpatient  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Clear empties the builder for reuse; without it the second batch would still contain
            // the first statement in front of its own.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeathCertificateInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeathCertificateInsert  ");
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
       public void DeathCertificateGetInpatient()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" CREATE PROCEDURE sp_DeathCertificateGetInpatient @search varchar(50) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // a.ddate is returned twice, once under its own name and once as admit_date.
            sb.Append("  select a.ipdno, a.hospid, a.ddate, a.firm, a.userid, a.amount, a.posted, a.member, a.discharge, a.ddate as admit_date,  ");
            sb.Append("  a.discharge_date, a.refid, d.referer, a.em_code,   ");
            // datediff(year, ...) counts calendar year boundaries crossed, not full years lived,
            // so someone born on the last day of a year shows age 1 on the following day.
            sb.Append("  a.bedno, b.pname, b.address,datediff(year, dob,getdate()) as age, b.sex, b.telephone,b.contact, c.ac_code, b.MartialStatus,  ");
            sb.Append("  b.Occupation,  ");
            sb.Append("  b.dob, b.p_type, b.orgid, b.m_type, c.orgname  ");
            sb.Append("  from inpatient a  ");
            // Left joins keep an admission even when it has no matching member, organiz or referer
            // row; the columns from the missing table come back null.
            sb.Append("  left join member b on a.hospid=b.hospid  ");
            sb.Append("  left join organiz c on  b.orgid=c.orgid  ");
            sb.Append("  left join referer d on a.refid=d.refid  ");
            // An admission qualifies only if a DISCHARGE row for it has one of these two exact
            // discharge_type texts and no death row exists for it yet. Once
            // sp_DeathCertificateInsert adds its record, the patient drops out of this list.
            sb.Append("  where a.ipdno in (SELECT ipdno FROM DISCHARGE where discharge_type='Dead with in 48 Hour' or discharge_type='Dead after 48 Hour')   ");
            sb.Append("  and a.ipdno not in (select ipdno from death ) ");
            // @search is matched as a substring of either the admission number or the patient
            // name. If @search is null, the concatenated patterns are null under default settings
            // and no row matches.
            sb.Append("  and (a.ipdno like '%'+@search+'%' or b.pname like '%'+@search+'%' )  ");
            sb.Append("  Order by a.discharge, b.pname  ");
            sb.Append("  ");
            sb.Append(" end ");
            sb.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // The log receives the procedure name, a 1 or 0 status, the outcome text, the API
                // route string and a fixed number; the two branches differ only in status and
                // text.
                SharedModify.PostModifyLog("sp_DeathCertificateGetInpatient", 1, "Success", "api/DeathCertificate/SelectInpatient",166);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeathCertificateGetInpatient", 0, ex.Message, "api/DeathCertificate/SelectInpatient",166);
            }
        }
       

        public void DeathCertificateInsert()
        {
            StringBuilder sb = new StringBuilder();
            // Each parameter maps one to one onto the Death column of the same name, in the same
            // order in both the column list and the VALUES list.
            sb.Append(" CREATE procedure sp_DeathCertificateInsert (@inv_no varchar(11), @ddate datetime, @ipdno int, @expire_date datetime,  ");
            sb.Append(" @expire_time varchar(15), @firm int,@fy varchar(1), @userid int , @billtime varchar(15), @remarks text, @note2 varchar(200) , @note3 varchar(200) , ");
            sb.Append("  @note4 varchar(200) ,@salute varchar(100), @nominee varchar(200), @refid int, @note1 varchar(200)  ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try  ");
            sb.Append(" \t\t\tbegin transaction  ");
            sb.Append(" Insert Into Death (inv_no, ddate, ipdno, expire_date, expire_time, ");
            sb.Append("  firm , fy, userid  , billtime , remarks, note2  , note3  , note4  ,  ");
            sb.Append("  salute , nominee , refid , note1 ) ");
            sb.Append("  Values(@inv_no, @ddate, @ipdno, @expire_date, @expire_time, ");
            sb.Append("  @firm,@fy, @userid, @billtime, @remarks, @note2, @note3, @note4, @salute, @nominee, @refid, @note1 ) ");

            sb.Append("   commit transaction ");
            sb.Append(" \t end try  ");
            // Any insert error lands here. RAISERROR at severity 16 hands the original message
            // back to the caller without ending the batch, so the rollback after it still runs and
            // the insert is undone.
            sb.Append(" \tbegin catch  ");
            sb.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append(" \trollback transaction ");
            sb.Append(" end catch ");


            sb.Append(" end ");
            sb.Append("  ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DeathCertificateInsert", 1, "Success", "api/DeathCertificate/Insert",166);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeathCertificateInsert", 0, ex.Message, "api/DeathCertificate/Insert",166);
            }
        }

    }
}
