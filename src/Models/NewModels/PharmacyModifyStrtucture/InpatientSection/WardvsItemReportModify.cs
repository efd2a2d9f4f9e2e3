/*
 * Installs two pick-list procedures on SQL Server, one for drugs and one for wards, each matched
 * by a name containing a search text. Each result flags with 'Y' or 'N' whether the given user
 * already has that item in a per-user selection table. DropProc must run before DrugSelect and
 * WardSelect, because CREATE PROCEDURE fails on an existing name. The create methods log status 1
 * or 0 through SharedModify.PostModifyLog, while DropProc only prints errors.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.InpatientSection
{
    public class WardvsItemReportModify
    {
        /// <summary>
        /// Each drop runs in its own try, so a failed first drop is printed and the second still
        /// runs.
        /// </summary>
        public void DropProc()
        {
            StringBuilder str_sql_drop = new StringBuilder();

            /* 1 sp_DrugSelect */
            str_sql_drop.Append(" if exists (select name from sys.procedures ");
            str_sql_drop.Append(" where (name like '%sp_DrugSelect%' ) ");
            str_sql_drop.Append(" ) ");
            str_sql_drop.Append(" begin ");
            str_sql_drop.Append(" drop proc sp_DrugSelect   ");
            str_sql_drop.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drop.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }


            /* 2 sp_WardSelect */
            str_sql_drop.Clear();
            str_sql_drop.Append(" if exists (select name from sys.procedures ");
            str_sql_drop.Append(" where (name like '%sp_WardSelect%' ) ");
            str_sql_drop.Append(" ) ");
            str_sql_drop.Append(" begin ");
            str_sql_drop.Append(" drop proc sp_WardSelect   ");
            str_sql_drop.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drop.ToString());
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); }

        }

        public void DrugSelect()
        {
            StringBuilder str_sql_drugselect = new StringBuilder();

            str_sql_drugselect.Append(" create procedure sp_DrugSelect @search varchar(200), @userid int  ");
            str_sql_drugselect.Append(" as  ");
            // tag is 'Y' when the left join finds a drug_select row for this drug and this
            // @userid, otherwise 'N'. Another user's selection does not count, because userid is
            // part of the join condition. An empty @search gives the pattern '%%', which lists
            // every drug with a non-NULL prodname.
            str_sql_drugselect.Append(" select a.md_code, a.prodname, a.unit, case when b.md_code is null then 'N' else 'Y' end as tag  ");
            str_sql_drugselect.Append(" from drug a  ");
            str_sql_drugselect.Append(" left join drug_select b on a.md_code=b.md_code and b.userid=@userid   ");
            str_sql_drugselect.Append(" where a.prodname like '%'+@search+'%'");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_drugselect.ToString());

                SharedModify.PostModifyLog("sp_DrugSelect", 1, "Success", "api/DrugSelect", 871);
            }
            catch (Exception ex) {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_DrugSelect", 0, ex.Message, "api/DrugSelect", 871);
            } 

        }

        public void WardSelect()
        {
            StringBuilder str_sql_wardselect = new StringBuilder();

            str_sql_wardselect.Append(" create procedure sp_WardSelect @search varchar(200), @userid int  ");
            str_sql_wardselect.Append(" as  ");
            // a.* returns every column of ward, so the result's columns follow the ward table's
            // layout. tag is set as in sp_DrugSelect, matching ward_select on wardno and @userid.
            str_sql_wardselect.Append(" select a.*,  case when b.wardno is null then 'N' else 'Y' end as tag  ");
            str_sql_wardselect.Append(" from ward a  ");
            str_sql_wardselect.Append(" left join ward_select b on a.wardno=b.wardno and b.userid=@userid  ");
            str_sql_wardselect.Append(" where a.particular like '%'+@search+'%' ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str_sql_wardselect.ToString());

                SharedModify.PostModifyLog("sp_WardSelect", 1, "Success", "api/WardSelect", 871);
            }
            catch (Exception ex) {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_WardSelect", 0, ex.Message, "api/WardSelect", 871);
            }
        }

    }
}
