/*
 * Installs sp_sb_codeInsertSelect, a search procedure over sub group codes. DropProc removes any
 * existing copy first, since the CREATE in SbCodeInsertSelect fails when the name is taken. Only
 * the create step is recorded through SharedModify.PostModifyLog, with status 1 or with status 0
 * and the exception message.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System.Text;
using belmedor.api.Belmedor.Controllers;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.SubGroupCodeSetupModify
{
    public class SubGroupCodeSetupModify
    {
        /// <summary>
        /// A failed drop is only written to the console and is not logged or rethrown.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_sb_codeInsertSelect%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_sb_codeInsertSelect   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }

        public void SbCodeInsertSelect()
        {
            StringBuilder stringBuilder = new StringBuilder();
            // The procedure returns each sb_code row whose particular or SB_CODE contains @search,
            // together with its group's ac_type, particular as groupname and serial as serial1.
            // The left join keeps sub groups that have no matching gr_code, with those columns
            // null. Rows are ordered by account type, group serial, sub group serial, then code.
            stringBuilder.Append(" CREATE procedure sp_sb_codeInsertSelect @search varchar(50)     ");
            stringBuilder.Append(" as     ");
            stringBuilder.Append(" select  b.ac_type,a.*, b.particular as groupname, b.serial as serial1 from sb_code a left join gr_code b on a.gr_code=b.gr_code     ");
            stringBuilder.Append(" where a.particular like '%'+@search+'%' or a.SB_CODE like '%'+@search+'%'    ");
            stringBuilder.Append(" order by b.ac_type, b.serial, a.serial, a.sb_code  ");




            try
            {

                DapperHelper.ExecuteSqlStatement( stringBuilder.ToString(), null, null);

                SharedModify.PostModifyLog( "sp_sb_codeInsertSelect", 1, "Success", "api/SbcodeSelect", 463);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_sb_codeInsertSelect",0, ex.Message, "api/SbcodeSelect", 463);
            }
        }
    }
}
