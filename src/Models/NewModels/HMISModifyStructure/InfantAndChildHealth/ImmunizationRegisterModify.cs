/*
 * Builds three date-ranged report procedures over member records, for vaccine details, TD doses
 * and vaccine effects, and installs them through DapperHelper.ExecuteSqlStatement. DropProc
 * removes each one first, because CREATE PROC fails in SQL Server when the name is already taken.
 * Each create method posts a success or failure entry through SharedModify.PostModifyLog. Errors
 * are caught in each method and never reach the caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.UI;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.InfantAndChildHealth
{
    /// <summary>
    /// Has no fields; each method is independent apart from DropProc having to run before the
    /// create methods.
    /// </summary>
    public class ImmunizationRegisterModify
    {

        #region drop procedures

        /// <summary>
        /// Runs three separate if-exists/drop batches, each in its own try, so one failed drop does
        /// not stop the others; errors go only to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_VaccineDetailsRegister%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_VaccineDetailsRegister   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_td_details%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_td_details   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_ChildVaccineEffectRegister%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ChildVaccineEffectRegister   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }


        #endregion

        #region create procedure
        /// <summary>
        /// Creates sp_VaccineDetailsRegister, listing member contact details next to each dose
        /// column from child_vaccine_details.
        /// </summary>
        public void VaccineDetailsRegister()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  CREATE proc  sp_VaccineDetailsRegister @init datetime , @final datetime  ");
            sb.Append("  as  ");
            sb.Append("  begin  ");
            sb.Append("  select a.hospid,b.ddate,a.pname,a.ethinic_code,a.sex,a.contact,a.address, a.telephone,a.dob, b.bcg, b.rota_6w, b.rota_10w, b.opv_6w, b.opv_10w,  ");
            sb.Append("  b.opv_14w, b.fipv_6w, b.fipv_14w, b.pcv_6w, b.pcv_10w, b.pcv_9m, b.dpt_hepatitis_6w, b.dpt_hepatitis_10w, b.dpt_hepatitis_14w, b.measles_9m,   ");
            sb.Append("  b.measles_15m, b.je, b.tcv,b.completion_date  ");
            // The inner join leaves out members with no child_vaccine_details row and vaccine rows
            // whose hospid has no member.
            sb.Append("  from member a join child_vaccine_details b on a.hospid=b.hospid  ");
            // Both bounds are inclusive on datetime values: a @final at midnight leaves out a row
            // stamped later that same day.
            sb.Append("  where b.ddate>=@init and b.ddate<=@final  ");
            sb.Append("  end");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_VaccineDetailsRegister", 1, "Success", "api/HMIS/VaccineDetailsRegister", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_VaccineDetailsRegister", 0, ex.Message, "api/HMIS/VaccineDetailsRegister", 560);
            }
        }

        /// <summary>
        /// Creates sp_td_details, reporting TD dose dates and pregnancy counts from
        /// childbirth_details for rows dated within the range.
        /// </summary>
        public void TDDetailsRegister()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  CREATE proc sp_td_details @init datetime , @final datetime  ");
            sb.Append("  as  ");
            sb.Append("  begin  ");
            sb.Append("  select a.hospid,b.ddate,a.address,a.pname,a.ethinic_code,a.telephone, ");
            // Age is counted in full years, lowered by one when this year's birthday has not yet
            // passed. It is measured against the current date,
            // not the visit date.
            sb.Append("  DATEDIFF(YEAR, a.dob, GETDATE()) - CASE WHEN DATEADD(YEAR, DATEDIFF(YEAR, a.dob, GETDATE()), a.dob) > GETDATE() THEN 1 ELSE 0 END as age, b.preg_count, b.previous_td_count, b.td_firstdate,  ");
            sb.Append("  b.td_seconddate, b.td_thirddate  ");
            sb.Append("  from member a join childbirth_details b on a.hospid=b.hospid  ");
            sb.Append("  where b.ddate>=@init and b.ddate<=@final  ");
            sb.Append("  end");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_td_details", 1, "Success", "api/HMIS/TDDetailsRegister", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_td_details", 0, ex.Message, "api/HMIS/TDDetailsRegister", 560);
            }

        }
        /// <summary>
        /// Creates sp_ChildVaccineEffectRegister, listing reported vaccine effects and symptoms per
        /// member, with age and district name.
        /// </summary>
        public void ChildVaccineEffectRegister()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  CREATE proc sp_ChildVaccineEffectRegister @init datetime , @final datetime  ");
            sb.Append("  as  ");
            sb.Append("  begin  ");
            // Worked example of the age expression: for someone born in September with the report
            // run in March, fourteen calendar years later, DATEDIFF gives 14, the shifted birthday
            // is still ahead, so the age is 13.
            sb.Append("  select a.hospid,a.pname,a.contact,a.telephone,a.sex,DATEDIFF(YEAR, a.dob, GETDATE()) - CASE WHEN DATEADD(YEAR, DATEDIFF(YEAR, a.dob, GETDATE()), a.dob) > GETDATE() THEN 1 ELSE 0 END as age,c.detail as district ,a.nagar_vdc_id,a.address, ");
            sb.Append("  b.vaccine_name, b.ddate,b.symptoms  ");
            sb.Append("  from member a   join child_vaccine_effect b on a.hospid=b.hospid  ");
            // The left join keeps members whose dis_id has no district row; their district column
            // comes back NULL.
            sb.Append("  left join district c on  a.dis_id=c.dis_id  ");
            sb.Append("  where b.ddate>=@init and b.ddate<=@final  ");
            sb.Append("  end");
            // On failure the exception text is both printed and posted in the log with status 0,
            // and the method returns normally.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ChildVaccineEffectRegister ", 1, "Success", "api/HMIS/ChildVaccineEffectRegister", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildVaccineEffectRegister ", 0, ex.Message, "api/HMIS/ChildVaccineEffectRegister", 560);
            }
        }

        #endregion
    }
}
