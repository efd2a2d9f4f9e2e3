/*
 * Installs the stored procedures behind location lookups and location maintenance on SQL Server,
 * sending raw T-SQL batches through DapperHelper.ExecuteSqlStatement. DropProc removes five
 * procedures if they exist, and each of the other five methods issues one CREATE for one of them.
 * The drop has to run before its create, because CREATE PROCEDURE fails when the name is already
 * taken. Every batch has its own try/catch, so one failure is printed to the console and the
 * remaining work continues. The create methods also report each outcome through
 * SharedModify.PostModifyLog, while the drops report nothing beyond the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.PatientInformationEdit
{
    /// <summary>
    /// Holds no fields. Every method builds its own StringBuilder, so calls share nothing but the
    /// database.
    /// </summary>
    public class NagarVDCSetupModify
    {
        /// <summary>
        /// Drops sp_NagarVDCSelect, sp_DistrictDetailSelect, sp_NagarVDCInsertUpdate,
        /// sp_NagarVdcDetailsSelect and sp_ProvinceSelect in that order, one batch each, so the
        /// matching create methods can run again without a name clash.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sql = new StringBuilder();
            // The sys.procedures check makes the batch do nothing when the procedure is absent, so
            // running DropProc on a fresh database raises no error.
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_NagarVDCSelect%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_NagarVDCSelect  ");
            sql.Append(" end ");
            // A failed drop is only written to the console and is not logged through
            // PostModifyLog; execution moves on to the next procedure either way.
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }


            // The builder is cleared and reused, so each batch holds only its own statement.
            sql.Clear();
            sql.Append(" if exists (select name from sys.procedures ");
            sql.Append(" where (name like '%sp_DistrictDetailSelect%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_DistrictDetailSelect  ");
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
            sql.Append(" where (name like '%sp_NagarVDCInsertUpdate%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_NagarVDCInsertUpdate  ");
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
            sql.Append(" where (name like '%sp_NagarVdcDetailsSelect%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_NagarVdcDetailsSelect  ");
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
            sql.Append(" where (name like '%sp_ProvinceSelect%' ) ");
            sql.Append(" ) ");
            sql.Append(" begin ");
            sql.Append(" drop proc sp_ProvinceSelect  ");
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
        /// Creates sp_NagarVDCSelect, which lists nagar_vdc rows with their district detail and
        /// zone, filtered by a name substring and an optional district, and sorted by name.
        /// </summary>
        public void NagarVdcGet()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("  create procedure sp_NagarVDCSelect @search varchar(100), @dis_id int  ");
            sql.Append("  as  ");
            sql.Append("  select a.*, b.detail as district, c.zone  ");
            sql.Append("  from nagar_vdc a  ");
            // Left joins keep a nagar_vdc row even when its district or zone is missing; district
            // and zone then come back null.
            sql.Append("  left join district b on a.dis_id=b.dis_id  ");
            sql.Append("  left join zone c on b.zone_id=c.zone_id  ");
            // A @dis_id of 0 turns the CASE into a.dis_id = a.dis_id, so every district matches
            // except rows whose dis_id is null; a @dis_id of 5 keeps only district 5. With @search
            // 'pur' the pattern becomes '%pur%'. An empty @search matches every non-null name, and
            // a null @search makes the whole pattern null, so no row matches.
            sql.Append("  where a.dis_id= case when @dis_id=0 then a.dis_id else @dis_id end and   a.nagar_vdc like '%'+@search+'%'   ");
            sql.Append("  order by a.nagar_vdc  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                // Success is logged with status 1 and the text Success. The catch below logs
                // status 0 with the exception message, using the same procedure name, route string
                // and number.
                SharedModify.PostModifyLog("sp_NagarVDCSelect", 1, "Success", "api/NagarVdc/Select", 324);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
                SharedModify.PostModifyLog("sp_NagarVDCSelect", 0, ee.Message, "api/NagarVdc/Select", 324);
            }
        }
        public void DistrictGet()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" CREATE proc  sp_DistrictDetailSelect  @search varchar(50) ");
            sql.Append(" as   ");
            sql.Append(" select * from district where detail like '%'+@search+'%' order by detail  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_DistrictDetailSelect", 1, "Success", "api/DistrictDetailSelect", 324);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
                SharedModify.PostModifyLog("sp_DistrictDetailSelect", 0, ee.Message, "api/DistrictDetailSelect", 324);
            }
        }

        public void NagarVdcInsertUpdate()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("  create procedure sp_NagarVDCInsertUpdate @sn int, @mode varchar(10), @dis_id int, @nagar_vdc varchar(100), @nagar_vdc_type varchar(10)  ");
            sql.Append("  as  ");
            sql.Append(" begin ");
            sql.Append("  begin try  ");
            sql.Append(" begin transaction  ");
            // Only the exact modes Insert and Edit do anything; any other @mode value runs neither
            // branch, and the empty transaction still commits. Insert ignores @sn.
            sql.Append(" if @mode='Insert'  ");
            sql.Append("  begin  ");
            sql.Append("  insert into nagar_vdc (dis_id, nagar_vdc, nagar_vdc_type) values (@dis_id, @nagar_vdc, @nagar_vdc_type)  ");
            sql.Append("  end  ");
            sql.Append("  if @mode='Edit'  ");
            sql.Append("  begin  ");
            // Edit matches on sn, so an @sn with no row updates nothing and raises no error.
            sql.Append("  update nagar_vdc set dis_id=@dis_id, nagar_vdc=@nagar_vdc, nagar_vdc_type=@nagar_vdc_type where sn=@sn  ");
            sql.Append("  end  ");
            sql.Append(" commit transaction ");
            sql.Append(" end try  ");
            // On any error the catch re-raises the original message at severity 16, so the caller
            // receives it, and then rolls back the open transaction.
            sql.Append(" begin catch  ");
            sql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sql.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sql.Append(" raiserror(@err_msg,16,1) ");
            sql.Append(" rollback transaction ");
            sql.Append(" end catch ");
            sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_NagarVDCInsertUpdate", 1, "Success", "api/NagarVdc/Post", 324);
            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);

                SharedModify.PostModifyLog("sp_NagarVDCInsertUpdate", 0, ee.Message, "api/NagarVdc/Post", 324);
            }
        }

        /// <summary>
        /// Creates sp_NagarVdcDetailsSelect, which returns nagar_vdc rows with their district,
        /// province and country, filtered by name substring and optional country.
        /// </summary>
        public void NagarVdcDetailsSelect()
        {
            StringBuilder sql = new StringBuilder();
            // The country filter works like the district filter in sp_NagarVDCSelect: a
            // @country_id of 0 compares d.country_id with itself. That comparison is on the last
            // joined table, so a row whose district, province or country does not resolve has a
            // null d.country_id and is dropped even when @country_id is 0. No ORDER BY is given,
            // so row order is not fixed.
            sql.Append(@" create proc sp_NagarVdcDetailsSelect @country_id int,@search varchar(50)
                        as
                        begin
                        select   a.*,b.Detail as district,c.province_id, c.province,d.country_id,d.country from nagar_vdc a 
                        left join District b on a.dis_id =b.dis_id
                        left join Province c on b.province_id =c.province_id
                        left join country d on c.country_id=d.country_id
                        where a.nagar_vdc like '%'+@search+'%'
                        and d.country_id= case when @country_id=0 then d.country_id else @country_id end
                        end 
            ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_NagarVdcDetailsSelect", 1, "Success", "api/NagarVdcDetailsSelect", 324);

            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
                SharedModify.PostModifyLog("sp_NagarVdcDetailsSelect", 0, ee.Message, "api/NagarVdcDetailsSelect", 324);
            }
        }

        public void ProvinceSelect()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(@" create proc sp_ProvinceSelect @search varchar(50)
                        as
                        begin
                        select * from  Province where province like '%'+@search+'%'
                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_ProvinceSelect", 1, "Success", "api/ProvinceSelect", 324);
            }
            catch (System.Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
                SharedModify.PostModifyLog("sp_ProvinceSelect", 0, ee.Message, "api/ProvinceSelect", 324);
            }
        }
      
    }
}
