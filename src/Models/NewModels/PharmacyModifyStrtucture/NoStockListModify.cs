/*
 * Installs the stored procedure sp_NoStockListSelect, which lists a firm's active drugs that have
 * no stock-balance row. DropProc removes an existing copy first, and NoStockListGet sends the
 * CREATE text through DapperHelper.ExecuteSqlStatement and records the outcome with
 * SharedModify.PostModifyLog. Exceptions from either step are written to the console and are not
 * rethrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class NoStockListModify
    {
        public void DropProc()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_NoStockListSelect%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_NoStockListSelect   ");
            builder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

        }

        public void NoStockListGet()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(" create proc sp_NoStockListSelect @firm int ,@compcode int  ");

            builder.Append("  as ");
            builder.Append(" begin ");
            // i_price is returned under the name c_price, so callers read the drug's i_price in
            // that column.
            builder.Append(" select c.COMPNAME, md_code, prodname, unit, i_price as c_price, s_price ");
            // The joined company list only holds companies that own at least one active drug
            // without a stbal row. Drugs of other companies still appear through the left join,
            // but with a NULL COMPNAME.
            builder.Append(" from drug d left join (select * from cmplist where compcode in (select compcode from drug where firm=case when @firm = 0 then  ");
            builder.Append(" firm else @firm end  and md_code not in  (select md_code from stbal where firm=case when @firm = 0 then firm else @firm end  ) and status='Active' )) c ");
            builder.Append("  on d.COMPCODE = c.COMPCODE ");
            // The main filter keeps drugs of @firm whose md_code has no stbal row for that firm,
            // and with status 'Active'.
            builder.Append(" where md_code not in (select md_code from stbal where firm=@firm) and d.firm=@firm  ");
            builder.Append("  and d.compcode=case when @compcode=0 then d.compcode else @compcode end ");
            builder.Append("  and status='Active' ");
            builder.Append("  order by compname, md_code ");
            builder.Append("  end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_NoStockListSelect", 1, "Success", "api/NoStockListSelect", 951);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_NoStockListSelect", 0, e.Message, "api/NoStockListSelect", 951);
            }

        }
    }
}
