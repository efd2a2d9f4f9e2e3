/*
 * Installs the database objects behind a per-company sales report that can be grouped by party or
 * by sector. DropProc removes the work table compvsparty1 and four stored procedures if they
 * exist. CreateTable recreates that table, and each remaining method sends one CREATE PROC batch
 * through DapperHelper.ExecuteSqlStatement. DropProc has to run before the create methods because
 * CREATE PROC fails when the procedure already exists. At run time sp_StockMISCompany fills
 * compvsparty1 with rows tagged by userid, and sp_StockMISCompanySum totals those rows. Every
 * failure is caught and written to the console, and the create methods also report their outcome
 * through SharedModify.PostModifyLog.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class StockMISModifyCompany
    {

        /// <summary>
        /// Each of the five statements runs in its own try block, so one failing drop does not stop
        /// the others. The existence guards let the method run again on a database where some
        /// objects are already gone.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES ");
            sb.Append("  WHERE TABLE_NAME = 'compvsparty1')");
            sb.Append(" drop table  COMPvsparty1 ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            // Clearing the builder before reuse is required; without it the next batch would still
            // contain the previous statement's text.
            sb.Clear();
            // LIKE with wildcards on both sides matches any procedure whose name contains this
            // text, not only an exact name.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_GetCompanyByFirm%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_GetCompanyByFirm   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeleteCompanySetup%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeleteCompanySetup   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }

          
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_StockMISCompany%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_StockMISCompany   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_StockMISCompanySum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_StockMISCompanySum   ");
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


        public void CreateTable()
        {
            StringBuilder sb = new StringBuilder();


            // The inserts in sp_StockMISCompany fill only ac_code, particular, sales, salretu,
            // salretuexp and userid, so sn and net stay null. Net is computed when the rows are
            // read. The userid column lets several users keep separate result sets in the one
            // table.
            sb.Append("   create table compvsparty1 (sn integer, ac_code integer, particular varchar(100), sales float , salretu float , salretuexp float, net float,userid int ); ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }

        }

        /// <summary>
        /// Creates a search procedure over cmplist that resolves five account-code columns to their
        /// names through separate joins on ac_code.
        /// </summary>
        public void CompanyByFirm()
        {
            StringBuilder sb = new StringBuilder();


            sb.Append(" CREATE proc sp_GetCompanyByFirm @firm int, @search varchar(50) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // Left joins keep a company even when one of its codes has no ac_code row; that name
            // column is then null.
            sb.Append(" \t  select a.*, b.particular, c.particular as income_particular, d.particular as cc_particular, e.particular as discount_particular,  ");
            sb.Append(" \t  f.particular as excise_particular from cmplist a  ");
            sb.Append("  left join ac_code b on a.ac_code=b.ac_code  ");
            sb.Append("  left join ac_code c on a.income_code=c.ac_code  ");
            sb.Append("  left join ac_code d on a.cc_code=d.ac_code  ");
            sb.Append("  left join ac_code e on a.discount_code=e.ac_code  ");
            sb.Append("  left join ac_code f on a.excise_code=f.ac_code  ");
            // Passing @firm = 0 makes the condition compare a.firm with itself, so every firm
            // matches; @firm = 3 keeps only firm 3. An empty @search matches every non-null
            // compname.
            sb.Append("  where a.firm=case when @firm=0 then a.firm else @firm end  and a.compname like '%'+@search+'%' ");
            sb.Append("  order by a.compname ");
            sb.Append("  ");
            sb.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Status 1 with "Success" is logged on success; the catch logs status 0 with the
                // exception message instead.
                SharedModify.PostModifyLog("sp_GetCompanyByFirm", 1, "Success", "api/CompanyByFirm", 959);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GetCompanyByFirm", 0, ex.Message, "api/CompanyByFirm", 959);
            }

        }


        /// <summary>
        /// Creates a procedure that deletes one company by code inside a transaction. If no row
        /// matches, nothing is deleted and no error is raised.
        /// </summary>
        public void DeleteCompanySetup()
        {
            StringBuilder sb = new StringBuilder();


            sb.Append("  ");
            sb.Append("  create proc sp_DeleteCompanySetup @compcode int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("     begin try  ");
            sb.Append("             begin transaction  ");
            sb.Append("     delete from CMPLIST where COMPCODE = @compcode ");
            sb.Append(" commit transaction ");
            sb.Append("      end try  ");
            sb.Append("     begin catch  ");
            // On failure the error text is re-raised at severity 16 so the caller receives it as
            // an exception. Severity 16 does not end the CATCH block, so the rollback below still
            // runs.
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append("         rollback  ");
            sb.Append("             end catch ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DeleteCompanySetup", 1, "Success", "api/DeleteCompanySetup", 959);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeleteCompanySetup", 0, ex.Message, "api/DeleteCompanySetup", 959);
            }
        }

        /// <summary>
        /// Creates the main report procedure. It clears the caller's earlier rows, inserts one row
        /// per party, then returns either per-party or per-sector results for that userid.
        /// </summary>
        public void StockMISCompanySelect()
        {
            StringBuilder sb = new StringBuilder();
      

            sb.Append("  CREATE   proc   sp_StockMISCompany @init datetime, @final datetime,@firm int,@compcode int,@div_id int,@sb_code int,@type VARCHAR(10),@party_type varchar(10),@discount bit,@userid int ");
            sb.Append("  as ");
            sb.Append("  begin ");
            sb.Append("  ");
            sb.Append("  ");
            // Only rows with the caller's userid are deleted, so other users' pending results stay
            // in the table.
            sb.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            sb.Append("  WHERE TABLE_NAME = 'compvsparty1') ");
            sb.Append(" delete from COMPvsparty1 where userid=@userid ");
            sb.Append("  ");
            sb.Append("  ");
            // This branch runs for credit parties and for every Sector request, whatever
            // @party_type is; candidates come from ac_code. The second branch runs only for Cash
            // with Party. Any other combination inserts nothing and yields an empty result.
            sb.Append(" if @party_type='Credit' or @type='Sector' ");
            sb.Append(" begin ");
            sb.Append(" insert into compvsparty1 (ac_code, particular, sales, salretu, salretuexp,userid )  ");
            sb.Append("  select c.ac_code, c.particular,  ");
            // Each line's value is qty*rate minus the disco percentage, plus free*rate. For qty
            // 10, rate 5, disco 10 and free 2 this gives 50 - 5 + 10 = 55. With @type Party and
            // @discount 1 the discount is not subtracted, giving 60.
            sb.Append("  isnull(( select (case when @type='Party' and @discount=1 then sum(  ( (a.qty*a.rate) ) + (a.free*rate) )   ");
            sb.Append("  else sum(  ( (a.qty*a.rate)-(a.qty*a.rate*a.disco/100) ) + (a.free*rate) )end )   as amount  ");
            sb.Append("  from salrec a left join drug b on a.md_code=b.md_code  ");
            sb.Append("  where b.compcode=@compcode and a.ddate>=@init and a.ddate<=@final and a.firm=@firm  ");
            sb.Append("  and a.pt_code=c.ac_code ");
            sb.Append("   ");
            // In Party mode this compares b.div_id with @div_id, or with itself when @div_id is 0,
            // meaning all divisions. In Sector mode both sides are 1, so division is ignored.
            sb.Append("  and (case when @type='Party' then b.div_id when @type='Sector' then 1  end)= case when @type='Party' then(case when @div_id=0 then b.div_id else @div_id end) when @type='Sector' then 1  end ");
            sb.Append("  ");
            sb.Append("  and (a.salestype<>'SC' )  ");
            sb.Append("  group by a.pt_code  ");
            // isnull turns "no matching rows" into 0, so the later sales - salretu - salretuexp
            // arithmetic does not become null.
            sb.Append("  ),0) as Sales ,  ");
            sb.Append("  isnull(( select (case when @type='Party' and @discount=1 then sum(  ( (a.qty*a.rate) ) + (a.free*rate) )   ");
            sb.Append("  else sum(  ( (a.qty*a.rate)-(a.qty*a.rate*a.disc/100) ) + (a.free*rate) )end )   as amount  ");
            sb.Append("  from salretu a left join drug b on a.md_code=b.md_code  ");
            sb.Append("  where b.compcode=@compcode and a.pt_code=c.ac_code  ");
            sb.Append("  and a.ddate>=@init and a.ddate<=@final and a.firm=@firm  ");
            sb.Append("  and (a.salestype='WR' or a.salestype='UR' or a.salestype='IR' OR A.SALESTYPE='RC'  )  ");
            // Returns whose inv_no appears in expbrk with type ZD or XD for the same period and
            // firm are left out of salretu. Those expbrk rows are summed in the salretuexp column
            // instead.
            sb.Append("  and a.inv_no not in (select inv_no from expbrk where  ddate>=@init and ddate<=@final and firm=@firm and (salestype='ZD' OR SALESTYPE='XD' ) ) ");
            sb.Append("  ");
            sb.Append("  and (case when @type='Party' then b.div_id when @type='Sector' then 1  end)= case when @type='Party' then(case when @div_id=0 then b.div_id else @div_id end) when @type='Sector' then 1  end ");
            sb.Append("  ");
            sb.Append("  group by a.pt_code  ");
            sb.Append("  ),0) as salretu,  ");
            sb.Append("  isnull(( select (case when @type='Party' and @discount=1 then sum(  ( (a.qty*a.rate) ) + (a.free*rate) )   ");
            sb.Append("  else sum(  ( (a.qty*a.rate)-(a.qty*a.rate*a.disc/100) ) + (a.free*rate) )end )   as amount  ");
            sb.Append("  from expbrk a left join drug b on a.md_code=b.md_code  ");
            sb.Append("  where b.compcode=@compcode and a.pt_code=c.ac_code  ");
            // Only expbrk rows with a positive quantity are counted.
            sb.Append("  and a.ddate>=@init and a.ddate<=@final and a.firm=@firm and a.qty>0  ");
            sb.Append("  AND ( a.salestype='ZD' or a.salestype='XD' OR A.SALESTYPE='XC' )  ");
            sb.Append("  ");
            sb.Append("  and (case when @type='Party' then b.div_id when @type='Sector' then 1  end)= case when @type='Party' then(case when @div_id=0 then b.div_id else @div_id end) when @type='Sector' then 1  end ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  group by a.pt_code  ");
            sb.Append("  ),0) as salretuexp, ");
            sb.Append("  @userid as userid  ");
            // Each subquery is correlated to c by pt_code and grouped by pt_code, so it returns at
            // most one value per party row.
            sb.Append("  from ac_code c  ");
            sb.Append("  where c.sb_code=@sb_code ");
            // Only accounts under @sb_code that had matching sales or returns for this company,
            // firm and date range get a row.
            sb.Append("  AND ( c.ac_code in (select A.pt_code from salrec a left join drug b on a.md_code=b.md_code where (a.salestype='SS' or a.salestype='SR' ) AND a.ddate>=@init and a.ddate<=@final and a.firm=@firm and b.compcode=@compcode )  ");
            sb.Append("  or c.ac_code in (select a.pt_code from salretu a left join drug b on a.md_code=b.md_code where b.compcode=@compcode and  (a.salestype='ZD' or a.salestype='WR' OR a.salestype='XD' or a.salestype='UR'  )  ");
            sb.Append("  AND a.ddate>=@init and a.ddate<=@final and a.firm=@firm ) )  ");
            // ORDER BY on an INSERT does not fix the stored order; the final selects sort again.
            sb.Append("  order by c.particular  ");
            sb.Append("  end ");
            sb.Append("  ");
            sb.Append("  if @party_type='Cash' and @type='Party' ");
            sb.Append("  begin ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" insert into compvsparty1 (ac_code, particular, sales, salretu, salretuexp,userid )  ");
            // Cash parties come from CSPARTY, and their code is stored in the ac_code column.
            sb.Append("  select c.code as ac_code, c.particular,  ");
            // Here @discount = 0 subtracts the discount and 1 keeps the gross value. A null
            // @discount matches neither branch, and isnull then makes the amount 0.
            sb.Append("  isnull(( select(case when @discount=0 then sum(  ( (a.qty*a.rate) -(a.qty*a.rate*a.disco/100) ) + (a.free*rate) )  ");
            sb.Append("  when @discount=1 then sum(  ( (a.qty*a.rate)  ) + (a.free*rate) ) end)  as amount  ");
            sb.Append("  from salrec a left join drug b on a.md_code=b.md_code  ");
            sb.Append("  where b.compcode=@compcode and a.ddate>=@init and a.ddate<=@final and a.firm=@firm  ");
            sb.Append("  and a.pt_code=C.CODE ");
            sb.Append("  and b.div_id = case when @div_id=0 then b.div_id else @div_id end ");
            sb.Append("  and (a.salestype='SC')  ");
            sb.Append("  group by a.pt_code  ");
            sb.Append("  ),0) as Sales ,  ");
            sb.Append(" isnull(( select(case when @discount=0 then sum(  ( (a.qty*a.rate) -(a.qty*a.rate*a.disc/100) ) + (a.free*rate) )  ");
            sb.Append("  when @discount=1 then sum(  ( (a.qty*a.rate)  ) + (a.free*rate) ) end)  as amount  ");
            sb.Append("  from salretu a left join drug b on a.md_code=b.md_code  ");
            sb.Append("  where b.compcode=@compcode and a.pt_code=C.CODE  ");
            sb.Append("  and a.ddate>=@init and a.ddate<=@final and a.firm=@firm  ");
            sb.Append("  and (a.salestype='VR' )  ");
            sb.Append("  and a.inv_no not in (select inv_no from expbrk where  ddate>=@init and ddate<=@final and firm=@firm and ( SALESTYPE='YD' ) )  ");
            sb.Append("   and b.div_id = case when @div_id=0 then b.div_id else @div_id end ");
            sb.Append("  group by a.pt_code  ");
            sb.Append("  ),0) as salretu,  ");
            sb.Append(" isnull(( select(case when @discount=0 then sum(  ( (a.qty*a.rate) -(a.qty*a.rate*a.disc/100) ) + (a.free*rate) )  ");
            sb.Append("  when @discount=1 then sum(  ( (a.qty*a.rate)  ) + (a.free*rate) ) end)  as amount  ");
            sb.Append("  from expbrk a left join drug b on a.md_code=b.md_code  ");
            sb.Append("  where b.compcode=@compcode and a.pt_code=C.CODE  ");
            sb.Append("  and a.ddate>=@init and a.ddate<=@final and a.firm=@firm and a.qty>0  ");
            sb.Append("  AND (salestype='YD' ) ");
            sb.Append("   and b.div_id = case when @div_id=0 then b.div_id else @div_id end  ");
            sb.Append("  group by a.pt_code  ");
            sb.Append("  ),0) as salretuexp , ");
            sb.Append("  @userid as userid  ");
            sb.Append("  from CSPARTY c  ");
            // As with credit parties, a cash party gets a row only if it has SC sales or YD/VR
            // returns for this company in the range.
            sb.Append("  where ( c.code in (select A.pt_code from salrec a left join drug b on a.md_code=b.md_code where a.salestype='SC' AND a.ddate>=@init and a.ddate<=@final and a.firm=@firm and b.compcode=@compcode )  ");
            sb.Append("  or c.code in (select a.pt_code from salretu a left join drug b on a.md_code=b.md_code where b.compcode=@compcode and  (a.salestype='YD' or a.salestype='VR' ) AND a.ddate>=@init and a.ddate<=@final and a.firm=@firm ) )  ");
            sb.Append("  order by c.particular  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  end ");
            sb.Append("  ");
            // Sector mode rolls the user's rows up through ac_code.sect_code. Net is sales minus
            // both return columns; for sales 500, salretu 40 and salretuexp 10 that is 450.
            sb.Append("  if @type='Sector' ");
            sb.Append("  begin ");
            sb.Append("  select b.Sect_Code as code, c.Sector as particular, sum(a.sales) as Sales, sum(a.salretu) as Salretu,  ");
            sb.Append("  Sum(a.salretuexp) as SalretuExp, Sum(a.sales-a.salretu-a.salretuexp) as net,userid from compvsparty1 a  ");
            // Because both joins are left joins, accounts without a sector still appear and fall
            // into a group whose code and name are null.
            sb.Append("  left join ac_code b on a.ac_code=b.ac_code left join sector c on b.sect_code=c.sect_code where a.userid=@userid group by b.sect_code, c.sector,userid order by c.sector  ");
            sb.Append("  end ");
            sb.Append("  ");
            sb.Append("  if @type='Party' ");
            sb.Append("  begin ");
            sb.Append("   ");
            // Party mode returns the stored rows as they are, with net computed per row.
            sb.Append(" select ac_code as code, particular, sales, salretu, salretuexp, (sales-salretu-salretuexp) as net,userid from compvsparty1 where userid=@userid  order by particular ");
            sb.Append("   ");
            sb.Append("  end ");
            sb.Append("  ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_StockMISCompany", 1, "Success", "api/StockMISCompany", 959);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockMISCompany", 0, ex.Message, "api/StockMISCompany", 959);
            }

        }

            /// <summary>
            /// Creates a procedure that totals whatever sp_StockMISCompany last stored for a
            /// userid, so it is only meaningful after that procedure has run for the same user.
            /// With no rows, each SUM returns null.
            /// </summary>
            public void StockMISCompanySumSelect()
            {
                StringBuilder sb = new StringBuilder();
      
                sb.Append("   CREATE  proc sp_StockMISCompanySum @userid int  as  begin  select sum(sales) as ssamount, sum(salretu) as ffvalue, sum(salretuexp) as rramount,sum(sales-salretu-salretuexp) as Net from COMPvsparty1  where userid=@userid    end  ");
                  

            // Errors from the CREATE, such as the procedure already existing, are caught here and
            // logged with status 0.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_StockMISCompanySum", 1, "Success", "api/StockMISCompanySum", 959);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockMISCompanySum", 0, ex.Message, "api/StockMISCompanySum", 959);
            }

               
            }
   


    }
}
