/*
 * Maintains six stored procedures for lab test setup: a service search, two datatype lookups, a
 * lab detail read, and lab detail insert and update. DropProc removes existing copies so the
 * CREATE statements in the other methods can succeed, which means it has to be called first. Each
 * create method builds its T-SQL in a StringBuilder, runs it once through
 * DapperHelper.ExecuteSqlStatement, and reports the result to PostModifyLog. Exceptions are
 * printed and logged rather than thrown. The read procedure joins labdetail to the datatype table
 * that the DatatypeModify procedures fill.
 */
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryModifyStructure.Catalogue
{
  public class LabTestDetailModify
  {
    /// <summary>
    /// Six separate IF EXISTS ... DROP batches share one builder, which is cleared between them.
    /// Each runs in its own try, so one failure does not skip the rest.
    /// </summary>
    public void DropProc()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(" if exists (select name from sys.procedures ");
      // Matching is a substring LIKE, while the DROP names the exact procedure. If only a longer
      // name matches, the drop errors, and the catch prints it.
      sb.Append(" where (name like '%sp_ServiceSelectForLab%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_ServiceSelectForLab  ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);
      }

      sb.Clear();
      sb.Append(" if exists (select name from sys.procedures ");
      sb.Append(" where (name like '%sp_datatypeSelect%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_datatypeSelect  ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);
      }

      sb.Clear();
      sb.Append(" if exists (select name from sys.procedures ");
      sb.Append(" where (name like '%sp_datatype1SelectById%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_datatype1SelectById  ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);
      }

      sb.Clear();
      sb.Append(" if exists (select name from sys.procedures ");
      sb.Append(" where (name like '%sp_LabDetailGet%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_LabDetailGet  ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);
      }

      sb.Clear();
      sb.Append(" if exists (select name from sys.procedures ");
      sb.Append(" where (name like '%sp_LabDetailInsert%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_LabDetailInsert  ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);
      }

      sb.Clear();
      sb.Append(" if exists (select name from sys.procedures ");
      sb.Append(" where (name like '%sp_LabDetailUpdate%' ) ");
      sb.Append(" ) ");
      sb.Append(" begin ");
      sb.Append(" drop proc sp_LabDetailUpdate  ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);
      }
    }


    public void ServiceSelectForLab()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(" create  procedure  sp_ServiceSelectForLab @search varchar(50) ");
      sb.Append(" as ");
      sb.Append(" begin ");
      // The comma join with this WHERE condition acts as an inner join, so services whose GRPID
      // has no SERVGROUP row are left out. Only services with PATHO=1 are returned.
      sb.Append(" Select A.*,B.AC_CODE,b.disc_code from Service A, SERVGROUP B where A.GRPID=B.GRPID AND  ");
      // @search matches anywhere in servname, and servid is matched with LIKE too, so '12' would
      // find 112 or 120. An empty string matches every non-null name. A NULL @search makes both
      // patterns NULL and returns no rows.
      sb.Append(" (A.servname like '%'+@search+'%' or a.servid like '%'+@search+'%') AND A.PATHO=1  ");
      sb.Append(" end ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_ServiceSelectForLab", 1, "Success", "api/ServiceForLabSelect", 480);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_ServiceSelectForLab", 0, ex.Message, "api/ServiceForLabSelect", 480);
      }
    }

    public void DatatypeSelect()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("  create procedure sp_datatypeSelect  ");
      sb.Append("  as   ");
      // Returns every datatype row ordered by sn; there is no parameter or filter.
      sb.Append("  select * from DATATYPE order by sn      ");
      sb.Append("  ");
      sb.Append("  ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_datatypeSelect", 1, "Success", "api/GetDataType", 480);

      }
      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_datatypeSelect", 0, ex.Message, "api/GetDataType", 480);
      }
    }

    public void Datatype1Select()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("  ");
      sb.Append("  CREATE procedure sp_datatype1SelectById @id int  ");
      sb.Append("  as  ");
      // An @id of 0 makes the CASE yield A.ID, so every row with a non-null ID is returned. Any
      // other value, for example 3, returns only the rows whose ID is 3.
      sb.Append("  select * From datatype1 A where ID=CASE WHEN @ID=0 THEN A.ID ELSE @ID END ");

      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_datatype1SelectById", 1, "Success", "api/GetDataTypeById", 480);
      }
      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_datatype1SelectById", 0, ex.Message, "api/GetDataTypeById", 480);
      }
    }

    public void LabDetailGet()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(" CREATE proc sp_LabDetailGet @servid int  ");
      sb.Append(" as ");
      sb.Append(" begin ");
      // The left joins keep lab detail rows that have no matching datatype or lab_params_check
      // row, with the joined columns NULL. round(x,0,1) truncates rather than rounds. For example,
      // a minday of 400 gives MinYear 1, and MinMonth is the 35 leftover days divided by 30.
      sb.Append(" select a.* ,b.sn as SerialNumber,b.datatype as DataTypes,c.sn as SymbolNumber,c.detail as Details,c.range as Ranges, round( a.minday/365,0,1) as MinYear , (a.minday-(round(a.minday/365,0,1)*365))/30 as MinMonth , ");
      sb.Append(" round( a.maxday/365,0,1) as MaxYear , (a.maxday-(round(a.maxday/365,0,1)*365))/30 as MaxMonth ,b.datatype as datatype1, c.detail as lab_params_detail ");
      sb.Append(" from  labdetail a left join datatype b on a.datatype=b.sn ");
      sb.Append(" left join lab_params_check c on c.sn=a.lab_params_check ");
      // An @servid of 0 returns details for every service; any other value limits the rows to that
      // service.
      sb.Append(" where a.servid=case when @servid=0 then a.servid else @servid end ");
      // Rows are sorted by serial alone, so with @servid 0, rows of different services interleave
      // by serial.
      sb.Append(" ORDER BY SERIAL ");
      sb.Append(" end ");
      
      try
      {
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_LabDetailGet", 1, "Success", "api/GetLabDetail", 480);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_LabDetailGet", 0, ex.Message, "api/GetLabDetail", 480);
      }
    }
     
    public void LabDetailInsert()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("  ");
      // @sn is accepted but not stored, because the key is generated below.
      sb.Append(" CREATE proc sp_LabDetailInsert  @sn int , @particular varchar(50) ,@servid int , @sex varchar(50), @minvalue varchar(50), @maxvalue varchar(50) ,  ");
      sb.Append(" @unit varchar(50) , @datatype int , @minday float, @maxday float, @remarks varchar(50), @age bit, @serial int, @lab_params_check int, @result varchar(50), ");
      sb.Append(" @specialrange varchar(50), @ref_code varchar(50), @calculation bit, @cal_number numeric(16,4), @special_sign varchar(50) ");
      sb.Append(" as ");
      sb.Append(" begin ");
      sb.Append(" begin try  ");
      sb.Append(" 			begin transaction  ");
      // The key is max(sn)+1, or 1 on an empty table. For example, with keys 1 to 40, the new row
      // gets 41.
      sb.Append(" declare @max_sn int ");
      sb.Append(" select @max_sn= max(sn)+1 from labdetail ");
      sb.Append(" set @max_sn = isnull(@max_sn,1) ");
      sb.Append("  ");
      sb.Append(" Insert Into labdetail  ");
      // The column list and the value list must stay in the same order, so adding a field means
      // changing both lists and the parameter list.
      sb.Append(" (SN, PARTICULAR ,SERVID, SEX , MINVALUE , MAXVALUE , UNIT , DATATYPE , MINDAY , MAXDAY , REMARKS, AGE, serial,  ");
      sb.Append(" lab_params_check, result, specialrange, ref_code, calculation, cal_number, special_sign ) values  ");
      sb.Append(" (@max_sn, @particular ,@servid, @sex , @minvalue , @maxvalue , @unit , @datatype , @minday , @maxday , @remarks, @age, @serial, @lab_params_check, @result, ");
      sb.Append(" @specialrange, @ref_code, @calculation, @cal_number, @special_sign ) ");
      sb.Append("  ");
      sb.Append(" commit transaction ");
      sb.Append(" end try  ");
      // Re-raises the message at severity 16 and rolls back, so a failed insert leaves labdetail
      // unchanged.
      sb.Append(" 	begin catch  ");
      sb.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
      sb.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
      sb.Append("     raiserror(@err_msg,16,1) ");
      sb.Append(" 	 ");
      sb.Append(" 	rollback transaction ");
      sb.Append(" 	 ");
      sb.Append(" end catch ");
      sb.Append("  ");
      sb.Append(" end ");
      sb.Append("  ");
        

        try
        {
            Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            SharedModifyStructure.SharedModify.PostModifyLog("sp_LabDetailInsert", 1, "Success", "api/LabDetailInsert", 480);
        }

        catch (Exception ex)
        {
            Console.Write("Error info:" + ex.Message);

            SharedModifyStructure.SharedModify.PostModifyLog("sp_LabDetailInsert", 0, ex.Message, "api/LabDetailInsert", 480);

        }
    }

    public void LabDetailUpdate()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("  ");
      sb.Append(" CREATE proc sp_LabDetailUpdate @sn int , @particular varchar(50) ,@servid int , @sex varchar(50), @minvalue varchar(50), @maxvalue varchar(50) ,  ");
      sb.Append(" @unit varchar(50) , @datatype int , @minday float, @maxday float, @remarks varchar(50), @age bit, @serial int, @lab_params_check int, @result varchar(50), ");
      sb.Append(" @specialrange varchar(50), @ref_code varchar(50), @calculation bit, @cal_number numeric(16,4), @special_sign varchar(50) ");
      sb.Append(" as ");
      sb.Append(" begin ");
      sb.Append(" begin try  ");
      sb.Append(" 			begin transaction  ");
      // Every column except sn is overwritten, so callers must pass the current values of any
      // fields they are not changing.
      sb.Append("  update Labdetail set particular=@particular, servid=@servid, sex=@sex, minvalue=@minvalue, maxvalue=@maxvalue, unit=@unit,  ");
      sb.Append("  datatype=@datatype, minday=@minday, maxday=@maxday, remarks=@remarks, AGE=@age, serial=@serial,  ");
      sb.Append("  lab_params_check=@lab_params_check, result=@result, specialrange=@specialrange, ref_code=@ref_code, calculation=@calculation,  ");
      // If no row has this sn, nothing is updated and no error is raised.
      sb.Append("  cal_number=@cal_number, special_sign=@special_sign where sn=@sn ");
      sb.Append("   ");
      sb.Append(" commit transaction ");
      sb.Append(" end try  ");
      sb.Append(" 	begin catch  ");
      sb.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
      sb.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
      sb.Append("     raiserror(@err_msg,16,1) ");
      sb.Append(" 	 ");
      sb.Append(" 	rollback transaction ");
      sb.Append(" 	 ");
      sb.Append(" end catch ");
      sb.Append(" end  ");
      sb.Append("  ");
      sb.Append("  ");
      sb.Append("  ");

      try
      {
        // Runs the CREATE text once. A failure here, such as the procedure still existing, is
        // logged with status 0.
        Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

        SharedModifyStructure.SharedModify.PostModifyLog("sp_LabDetailUpdate", 1, "Success", "api/LabDetailUpdate", 480);
      }

      catch (Exception ex)
      {
        Console.Write("Error info:" + ex.Message);
        SharedModifyStructure.SharedModify.PostModifyLog("sp_LabDetailUpdate", 0, ex.Message, "api/LabDetailUpdate", 480);
      }
    }

  }
}
