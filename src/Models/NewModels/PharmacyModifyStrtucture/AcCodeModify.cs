/*
 * Rebuilds four SQL Server stored procedures that read the ac_code table. DropProc removes each
 * one if a procedure with a matching name exists, and each of the other four methods sends one
 * CREATE PROCEDURE batch through DapperHelper.ExecuteSqlStatement. DropProc has to run first,
 * because CREATE PROCEDURE fails when the name is already taken. Each create method then records
 * its outcome with SharedModify.PostModifyLog, passing 1 and "Success" or 0 and the exception
 * message, along with a route string. Caught exceptions are only written to the console and the
 * log, never rethrown, so callers learn the outcome only from those.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System.Diagnostics.Eventing.Reader;
using static System.Collections.Specialized.BitVector32;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class AcCodeModify
    {
        /// <summary>
        /// Each of the four drops sits in its own try, so a failure on one name still lets the
        /// later drops run; the same builder is reused across all four.
        /// </summary>
        public void DropProc()
        {

            StringBuilder str = new StringBuilder();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_AccountCodeSelectByFirm%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_AccountCodeSelectByFirm   ");
            str.Append(" end ");
            try
            {

                // The discard keeps only the side effect; whatever ExecuteSqlStatement returns is
                // ignored.
                _ = DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                // Drop failures are only printed; unlike the create methods, nothing goes through
                // PostModifyLog here.
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the builder so the next batch does not carry the previous drop text.
            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_GetAccodeByFirmPagination%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_GetAccodeByFirmPagination   ");
            str.Append(" end ");
            try
            {

                _ = DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_SelectBankByAc_Code%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_SelectBankByAc_Code   ");
            str.Append(" end ");
            try
            {

                _ = DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_ac_codeSelectBank%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_ac_codeSelectBank   ");
            str.Append(" end ");
            try
            {

                _ = DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates a procedure that returns accounts for firm 0 plus the given firm, each joined
        /// with names from its subgroup, group, sector, category and servgroup rows, and from the
        /// ac_code rows it points to through tds_code, main_code, dep_code and bank_code.
        /// </summary>
        public void AccountCodeSelectByFirm()
        {
            StringBuilder str = new StringBuilder();
            // The left joins keep accounts with no match and return NULL for the missing name. The
            // sb_code comparison always resolves to a.sb_code, so it removes only rows whose
            // sb_code is NULL, and the search is a substring match on PARTICULAR. Rows are ordered
            // by group type, then by the group, subgroup and account serial columns.
            str.Append(@"   create procedure sp_AccountCodeSelectByFirm(@FIRM int,@search varchar(50))   
                          as  
                          begin  
                          SELECT  a.*,c.ac_type,b.particular as sbname, c.particular as groupname, d.sector, e.particular as tdsname,   
                           f.particular as maintaince, g.particular as depriciation, h.groupname as department, i.particular as bank_name, j.category as category_name, k.sector as sector1   
                           FROM  AC_CODE a left join sb_code b on a.sb_code=b.sb_code    
                           left join gr_code c on b.gr_code=c.gr_code    
                           left join sector d on a.sect_code=d.sect_code    
                           left join ac_code e on a.tds_code=e.ac_code    
                           left join ac_code f on a.main_code=f.ac_code    
                           left join ac_code g on a.dep_code=g.ac_code    
                           left join servgroup h on a.dp_id=h.grpid   
                           left join ac_code i on a.bank_code=i.ac_code   
                           left join category j on a.category=j.sn   
                           left join sector k on a.sect_code1=k.sect_code    
                           WHERE (a.FIRM=0 OR a.FIRM=@FIRM)    
                           and a.sb_code= case when 0=0 then a.sb_code else 0 end   
                           and a.PARTICULAR like '%'+@search+'%'
                           order by c.ac_type, c.serial, b.serial, a.serial   
                           end  ");
            try
            {

                _ = DapperHelper.ExecuteSqlStatement(str.ToString());
                // This log entry is written only after the create batch returns without throwing;
                // otherwise the catch logs status 0 with the SQL error text.
                SharedModify.PostModifyLog("sp_AccountCodeSelectByFirm", 1, "Success", "api/AccodeSelectAllbyfirm", 464);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_AccountCodeSelectByFirm", 0, ex.Message, "api/AccodeSelectAllbyfirm", 464);

            }
        }
        public void AccountCodePagination()
        {
            StringBuilder str = new StringBuilder();
            str.Append(@"  ");
            str.Append(@" CREATE PROCEDURE sp_GetAccodeByFirmPagination ");
            str.Append(@"     @firm int, ");
            str.Append(@"     @search nvarchar(100) , ");
            // @pageNumber and @pageSize default to 1 and 100, but @ac_code, @gr_code and @sb_code
            // have no defaults, so every call must supply them.
            str.Append(@"     @pageNumber int = 1, ");
            str.Append(@"     @pageSize int = 100, ");
            str.Append(" \t@ac_code int, ");
            str.Append(" \t@gr_code int, ");
            str.Append(" \t@sb_code int  ");
            str.Append(@" AS ");
            str.Append(@" BEGIN ");
            // Page bounds exclude the start and include the end: pageNumber 3 with pageSize 100
            // gives startIndex 200 and endIndex 300, which returns RowNumber 201 through 300.
            str.Append(@"     DECLARE @startIndex INT = (@pageNumber - 1) * @pageSize; ");
            str.Append(@"     DECLARE @endIndex INT = @startIndex + @pageSize; ");
            str.Append(@"  ");
            str.Append(@"     SELECT * ");
            str.Append(@"     FROM ( ");
            // ROW_NUMBER follows ac_code order and is assigned after the WHERE filters below, so
            // pages count only matching accounts.
            str.Append(@"         SELECT ROW_NUMBER() OVER (ORDER BY a.ac_code) AS RowNumber,  c.ac_type, a.*,b.particular as sbname, c.particular as groupname, d.sector, e.particular as tdsname,  ");
            str.Append(@"  f.particular as maintaince, g.particular as depriciation, h.groupname as department, i.particular as bank_name, j.category as category_name, k.sector as sector1  ");
            str.Append(@"  FROM  AC_CODE a left join sb_code b on a.sb_code=b.sb_code   ");
            str.Append(@"  left join gr_code c on b.gr_code=c.gr_code   ");
            str.Append(@"  left join sector d on a.sect_code=d.sect_code   ");
            str.Append(@"  left join ac_code e on a.tds_code=e.ac_code   ");
            str.Append(@"  left join ac_code f on a.main_code=f.ac_code   ");
            str.Append(@"  left join ac_code g on a.dep_code=g.ac_code   ");
            str.Append(@"  left join servgroup h on a.dp_id=h.grpid  ");
            str.Append(@"  left join ac_code i on a.bank_code=i.ac_code  ");
            str.Append(@"  left join category j on a.category=j.sn  ");
            str.Append(@"  left join sector k on a.sect_code1=k.sect_code   ");
            // When its parameter is 0, each CASE compares a column with itself, which keeps the
            // row as long as that column is not NULL.
            str.Append(@"  WHERE a.AC_CODE =case when @ac_Code=0 then a.ac_code else @ac_code end  ");
            str.Append(@"  and a.Particular LIKE '%' + @search + '%' ");
            str.Append(@"             AND a.Firm = @firm ");
            str.Append(@"  and a.sb_code= case when @sb_code=0 then a.sb_code else @sb_code end  ");
            str.Append(@"   and a.gr_code= case when @gr_code=0 then a.gr_code else @gr_code end  ");
            str.Append(@"     ) AS p ");
            // The outer filter keeps a single page; a pageNumber beyond the last page returns no
            // rows.
            str.Append(@"     WHERE RowNumber > @startIndex AND RowNumber <= @endIndex ");
            str.Append(@"     ");
            str.Append(@" END ");

            try
            {

                _ = DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_GetAccodeByFirmPagination", 1, "Success", "api/AccodeSelectByPagination", 464);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GetAccodeByFirmPagination", 0, ex.Message, "api/AccodeSelectByPagination", 464);

            }
        }
        /// <summary>
        /// Creates a search across all firms that matches the text in particular or ac_code and
        /// keeps only rows flagged CRCARD=1 or bank=1, sorted by particular.
        /// </summary>
        public void SelectBankByAcCode()
        {
            StringBuilder str = new StringBuilder();
            str.Append(@"  CREATE procedure sp_SelectBankByAc_Code @search varchar(50) ");
            str.Append(@"  ");
            str.Append(@"  as ");
            // The parentheses make the flag test apply to both text matches; without them, AND
            // would bind tighter than OR.
            str.Append(@"     select * from ac_code where (particular like '%'+@search+'%'  or ac_code like'%'+@search+'%' )and ( CRCARD=1  or bank=1) order by particular  ");

            try
            {

                _ = DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_SelectBankByAc_Code", 1, "Success", "api/SelectBankByAccode", 464);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SelectBankByAc_Code", 0, ex.Message, "api/SelectBankByAccode", 464);

            }
        }
        /// <summary>
        /// Creates a search that reads the ac_code_view view rather than joining tables itself,
        /// limited to firm 0 plus the given firm and matched against ac_code or the uppercased
        /// particular.
        /// </summary>
        public void AcCodeBankSelect()
        {
            StringBuilder str = new StringBuilder();

            str.Append(@"   CREATE procedure sp_ac_codeSelectBank  ");
            str.Append(@"  @firm int,@search varchar(50) ");
            str.Append(@"  as ");
            // sbname is returned twice, once under its own name and again as SbDept.
            str.Append(@"  select a.*,a.sbname as SbDept from ac_code_view a  ");
            str.Append(@"  WHERE  ");
            str.Append(@"  (a.FIRM=0 OR a.FIRM=@firm) AND  ");
            str.Append(@"  (  ");
            str.Append(@"  a.AC_CODE LIKE '%'+@search+'%' or upper(a.PARTICULAR) LIKE '%'+@search+'%') ");
            // An account counts as active when inactive holds 'FALSE' or is NULL; any other value
            // leaves it out.
            str.Append(@"  and (a.inactive='FALSE' or a.inactive is null )  ");
            // Rows sort by type, then by the view's sngr, snsb and snac columns, with ac_code
            // breaking ties.
            str.Append(@"  order by a.ac_type, a.sngr, a.snsb, a.snac, a.ac_code  ");
            try
            {

                _ = DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_ac_codeSelectBank", 1, "Success", "api/AccodeSelectbyBank", 464);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ac_codeSelectBank", 0, ex.Message, "api/AccodeSelectbyBank", 464);

            }
        }
    }
}
